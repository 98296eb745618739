using System.Collections.Generic;
using ValviDor.Logic;
using ValviDor.Model;
using ValviDor.Rules.Facade;
using Xunit;

// Hands are card codes, shape << 4 | number (1 spade, 2 heart, 3 club, 4 diamond; 1 is the ace).
// Every test plays with hearts as the trump shape and 2 as the trump point.
public class RulesTests
{
    const byte Hearts = 2, Two = 2;
    /// <summary>
    /// Worked codes: SK 0x1D is shape 1 (spade), number 13 (king); H3 0x23 is the heart 3, so a
    /// trump here; BigJoker 0x0F has shape 0, number 15.
    /// </summary>
    const int SA = 0x11, SK = 0x1D, SQ = 0x1C, SJ = 0x1B, S9 = 0x19, S8 = 0x18, S7 = 0x17, S5 = 0x15, S4 = 0x14,
        H3 = 0x23, CA = 0x31, C9 = 0x39, C8 = 0x38, C7 = 0x37, C5 = 0x35, C3 = 0x33, BigJoker = 0x0F;

    static UpCard[] Hand(params int[] codes)
    {
        UpCard[] ucs = new UpCard[codes.Length];
        for (int i = 0; i < codes.Length; i++)
            ucs[i] = UpCardTools.ByteToCard((byte)codes[i]);
        return ucs;
    }

    static List<int[]> Codes(ValviDor.Logic.Hint.Solutions solutions)
    {
        return solutions.Solution.ConvertAll(s => s.ConvertAll(c => c.CardToByte()).ToArray());
    }

    [Fact]
    public void LeadHintOffersEachPatternOnce()
    {
        // The hand holds two SA and two SK, yet they come back as a single four-card hint, high
        // cards first, beside the two lone cards.
        var hints = Codes(Adapter.Hint_Lead_Multiple(new[] { C5, SK, SA, H3, SK, SA }, Hearts, Two));
        Assert.Equal(3, hints.Count);
        Assert.Contains(new[] { SA, SA, SK, SK }, hints);
        Assert.Contains(new[] { H3 }, hints);
        Assert.Contains(new[] { C5 }, hints);
    }

    [Fact]
    public void FollowHintPlaysThePairToAPair()
    {
        // The lead is a spade pair, so the only hint is the spade pair S5 S5; neither SQ nor the
        // club is offered with it.
        var hints = Codes(Adapter.Hint_Follow_Multiple(new[] { S5, S5, S4, SQ, C7 }, Hearts, Two, new[] { S9, S9 }));
        Assert.Equal(new[] { new[] { S5, S5 } }, hints);
    }

    [Fact]
    public void TrumpSingleBeatsThePlainAce()
    {
        // Negative means the second play wins: H3 is a trump because hearts are trump.
        Assert.True(Adapter.DealCompare(new[] { SA }, new[] { H3 }, Hearts, Two) < 0);
        // The null seat has not played yet, so only three deals come back; HighestIndex 1 is the
        // seat that played H3.
        var deals = Table.Deals(new[] { new[] { SA }, new[] { H3 }, new[] { CA }, null }, Hearts, Two);
        Assert.Equal(3, deals.Deal.Length);
        Assert.Equal(1, deals.HighestIndex);
        Assert.True(deals.Deal[1].IsKill);
        Assert.Equal(0, deals.Deal[1].Surpassing);
        Assert.Equal(-1, deals.Deal[2].Surpassing);
    }

    [Fact]
    public void OneTapSelectsTheTractor()
    {
        UpCard[] hand = Hand(BigJoker, H3, C7, SQ, SQ, SJ, SJ, S4);
        // The lead is a spade tractor of two pairs, so the expected selection is SQ SQ SJ SJ, a
        // tractor of the same length.
        ValviDor.Rules.Tip.NewSelect.SingleEx(new[] { S9, S9, S8, S8 }, hand, 5, Hearts, Two);
        Assert.Equal(new[] { false, false, false, true, true, true, true, false }, System.Array.ConvertAll(hand, c => c.bSelect));
    }
}
