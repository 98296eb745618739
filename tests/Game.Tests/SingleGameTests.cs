using System.Linq;
using Host;
using SingleGame;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The offline game against three robots, run from the host's SingleGame scene.
    [Collection("Session")]
    public class SingleGameTests : System.IDisposable
    {
        // The offline game's flag and the card-spacing setting outlive their scene; the next
        // session starts as a new run of the program, where they are off.
        public void Dispose() { LocalStorage.IsSingleGame = false; SettingPanel.isCardMarginOpen = false; }

        const string Root = "UI Root/";

        static CardPanel Cards(Session s) { return s.Find(Root.TrimEnd('/')).GetComponent<CardPanel>(); }

        static MySelf Me() { return SingleGameManager.Instance.GetPlayerManager().GetMySelf(); }

        // A press and release on a card of the hand (one that is selected or not, as asked).
        static void Tap(Session s, int code, bool selected)
        {
            Transform hand = Cards(s).transform.Find("Card/MyCard");
            for (int i = 0; i < hand.childCount; i++)
            {
                ValviDor.MainGame.UpCardGameObject card = hand.GetChild(i).GetComponent<ValviDor.MainGame.UpCardGameObject>();
                if (!card.gameObject.activeSelf || card.Card.bSelect != selected || UpCardTools.CardToByte(card.Card) != code) continue;
                s.Click(Root + "Card/MyCard/" + card.name);
                return;
            }
        }

        // Selects these cards of the hand the way the player does.
        static void Select(Session s, int[] codes)
        {
            foreach (int code in codes) Tap(s, code, false);
        }

        // Seat 2 has called diamonds at level 2 and leads; the four hands, seats 0 to 3.
        static void SeatTwoCallsDiamonds(params int[][] hands)
        {
            GameData.OrderShape = 4;
            GameData.BankerTrumpNumber = 2;
            for (int i = 0; i < 4; i++) SingleGameManager.Instance.GetPlayerManager().GetPlayer(i).MySelfCards = hands[i];
            GameData.WhoIsOrder = GameData.WhoIsFirst = 2;
            GameDataFunc.OnCKBottomConfirm();
        }

        [Fact]
        public void AHandIsPlayedFromTheStartButtonToItsResult()
        {
            Session s = new Session("SingleGame");
            int[] scores = Enumerable.Range(0, 4).Select(i => SingleGameManager.Instance.GetPlayerManager().GetPlayer(i).Score).ToArray();
            Assert.Null(s.Find(Root + "chaodi/beishu/DetailTip"));
            Assert.Null(s.Find(Root + "btns_QiangZhuGroup"));
            s.Click(Root + "btn_QuickGame");
            Assert.All(GameData.PlayerCardsList, hand => Assert.Equal(25, hand.Length));
            Assert.Equal(8, GameData.BeneathCards.Length);

            int banker = -1;
            for (int t = 0; t < 900 && GameData.GameStatus != StateEnum.Balance; t++)
            {
                s.Wait(1f);
                if (GameData.GameStatus == StateEnum.CallOrder)
                {
                    int call = System.Array.IndexOf(GameData.CanCall, true);
                    if (call >= 0) s.Click(Root + "btns_QiangZhuGroup/qiangBtn" + call);
                }
                else if (GameData.GameStatus == StateEnum.CKBottomConfirm && GameData.WhoIsOrder == 1 && Me().MySelfCards.Length == 33)
                {
                    Select(s, Me().MySelfCards.Skip(25).ToArray());
                    s.Click(Root + "btn_KouDi");
                    Assert.Equal(25, Me().MySelfCards.Length);
                }
                else if (GameData.GameStatus == StateEnum.GiveCard)
                {
                    if (banker < 0) banker = GameData.WhoIsBanker;
                    if (GameData.WhoIsOnTurn == 1)
                    {
                        Select(s, Me().OutCardAi.SelectOutCard().Select(c => c.CardToByte()).ToArray());
                        s.Click(Root + "btn_PlayCard");
                    }
                }
            }

            Assert.Equal(StateEnum.Balance, GameData.GameStatus);
            for (int i = 0; i < 4; i++)
                Assert.Null(SingleGameManager.Instance.GetPlayerManager().GetPlayer(i).MySelfCards);
            Assert.NotEqual(-1, banker);
            Assert.Equal(GameData.IsMySelfWin, GameData.WhoIsBanker == 1 || GameData.WhoIsBanker == 3);
            Assert.Equal(GameData.IsMySelfWin ? GameData.OurLevel : GameData.OtherLevel, GameData.BankerTrumpNumber);
            Assert.Equal(System.Math.Max(GameData.TotalScore, GameData.ResultTotal).ToString(), s.Find(Root + "DuiJuBox/Label_this_score").GetComponent<UILabel>().text);
            Assert.NotNull(s.Find(Root + "btn_QuickGame"));
            // The menu's last trick and bottom cards show for 2 s and 3 s.
            s.Click(Root + "btn_XiaLa");
            s.Click(Root + "btn_ShangLun");
            s.Click(Root + "btn_KanDiPai");
            Assert.NotNull(s.Find(Root + "lab_FindInTip"));
            s.Wait(2.5f);
            Assert.Null(s.Find(Root + "lab_FindInTip"));
            Assert.NotNull(s.Find(Root + "lab_LouDiPaiExt"));
            s.Wait(1f);
            Assert.Null(s.Find(Root + "lab_LouDiPaiExt"));

            // The winners' seats go up, the losers' down; the seats show it, and again after a restart.
            string[] shown = new string[4];
            for (int i = 0; i < 4; i++)
            {
                int change = SingleGameManager.Instance.GetPlayerManager().GetPlayer(i).Score - scores[i];
                Assert.Equal(GameData.IsMySelfWin == (i % 2 == 1), change > 0);
                shown[i] = s.Find(Root + "player" + i + "/Label(dou)").GetComponent<UILabel>().text;
                Assert.Equal((scores[i] + change).ToString(), shown[i]);
            }
            s = new Session("SingleGame");
            for (int i = 0; i < 4; i++)
                Assert.Equal(shown[i], s.Find(Root + "player" + i + "/Label(dou)").GetComponent<UILabel>().text);
        }

        [Fact]
        public void AFollowOfAnotherSuitIsRefusedWhileTheLedSuitIsHeld()
        {
            Session s = new Session("SingleGame");
            s.Click(Root + "btn_QuickGame");
            // Seat 2 called diamonds and leads its five of spades; the player holds a spade.
            SeatTwoCallsDiamonds(new[] { 0x16 }, new[] { 0x13, 0x24 }, new[] { 0x15 }, new[] { 0x17 });
            Me().ChangeState(StateEnum.StartGiveCard);
            SingleGameManager.Instance.GetPlayerManager().GetPlayer(2).ChangeState(StateEnum.GiveCard);
            Assert.Equal(1, GameData.WhoIsOnTurn);

            Select(s, new[] { 0x24 });
            s.Click(Root + "btn_PlayCard");
            Assert.Equal(2, Me().MySelfCards.Length);
            Assert.Equal(1, GameData.WhoIsOnTurn);

            Tap(s, 0x24, true);
            Select(s, new[] { 0x13 });
            s.Click(Root + "btn_PlayCard");
            Assert.Equal(new[] { 0x24 }, Me().MySelfCards);
            Assert.Equal(0, GameData.WhoIsOnTurn);
        }

        [Fact]
        public void ATapOnACardSpreadsItsSuitWhileFollowingWithCardSpacingOn()
        {
            Session s = new Session("SingleGame");
            s.Click(Root + "btn_QuickGame");
            SettingPanel.isCardMarginOpen = true;
            // Seat 2 leads a spade; the player holds 3 spades, 7 hearts, 7 clubs and 3 diamonds.
            int[] hand = { 0x13, 0x14, 0x16, 0x23, 0x24, 0x25, 0x26, 0x27, 0x28, 0x29, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x43, 0x44, 0x45 };
            SeatTwoCallsDiamonds(new[] { 0x17 }, hand, new[] { 0x15 }, new[] { 0x18 });
            Me().ChangeState(StateEnum.StartGiveCard);
            SingleGameManager.Instance.GetPlayerManager().GetPlayer(2).ChangeState(StateEnum.GiveCard);

            Tap(s, 0x13, false);
            Transform shown = Cards(s).transform.Find("Card/MyCard");
            System.Func<int, int> x = code => Enumerable.Range(0, shown.childCount).Select(i => shown.GetChild(i).GetComponent<ValviDor.MainGame.UpCardGameObject>())
                .First(c => c.gameObject.activeSelf && UpCardTools.CardToByte(c.Card) == code).Card.changeX;
            Assert.True(System.Math.Abs(x(0x14) - x(0x13)) > System.Math.Abs(x(0x24) - x(0x23)));
        }

        [Fact]
        public void ARobotLeadsAWholeSuitOnlyWhenNoOneElseHoldsIt()
        {
            Session s = new Session("SingleGame");
            s.Click(Root + "btn_QuickGame");
            // Seat 2 leads and holds the only clubs left, a 3 and a 4.
            OutCardAI robot = SingleGameManager.Instance.GetPlayerManager().GetPlayer(2).OutCardAi;
            int[] seat0 = { 0x15, 0x16, 0x17 }, seat2 = { 0x33, 0x34, 0x1D }, seat3 = { 0x18, 0x19, 0x1A };
            SeatTwoCallsDiamonds(seat0, new[] { 0x1B, 0x1C, 0x23 }, seat2, seat3);
            Assert.Equal(new[] { 0x33, 0x34 }, robot.SelectOutCard().Select(c => c.CardToByte()).OrderBy(c => c));

            // Once the player holds a club too, the robot leads one card.
            SeatTwoCallsDiamonds(seat0, new[] { 0x1B, 0x1C, 0x35 }, seat2, seat3);
            Assert.Single(robot.SelectOutCard());
        }

        [Fact]
        public void ARobotThatCalledBuriesEightEvenWhenItsPassesFindFewer()
        {
            Session s = new Session("SingleGame");
            s.Click(Root + "btn_QuickGame");
            // Seat 0 called hearts at level 2; with the bottom it holds 23 trumps, all pairs but a
            // heart 8, and pairs of aces with a king or an 8 in the other suits: its passes find 7.
            Player robot = SingleGameManager.Instance.GetPlayerManager().GetPlayer(0);
            int[] hand = { 0x0F, 0x0E, 0x22, 0x22, 0x12, 0x12, 0x21, 0x2D, 0x2C, 0x2B, 0x2B, 0x2A, 0x2A, 0x29, 0x29, 0x27, 0x27, 0x28, 0x11, 0x1D, 0x31, 0x3D, 0x41, 0x4D, 0x48 };
            int[] bottom = { 0x0F, 0x0E, 0x21, 0x2D, 0x2C, 0x11, 0x31, 0x41 };
            robot.MySelfCards = hand;
            GameData.BeneathCards = bottom.ToArray();
            GameData.OrderShape = 2;
            GameData.BankerTrumpNumber = 2;
            GameData.WhoIsOrder = 0;
            int[] held = null;
            robot.OnStartGiveCard += () => held = robot.MySelfCards.ToArray();
            SingleGameManager.Instance.OnPanelToData(StateEnum.CKBottomConfirm);
            s.Wait(3.5f);
            Assert.Equal(25, held.Length);
            Assert.Equal(hand.Concat(bottom).OrderBy(c => c), held.Concat(GameData.BeneathCards).OrderBy(c => c));
        }

        // The last trick of a hand: seat 1 leads, then 0, 3 and 2 play one card each.
        static void LastTrick(Session s, int banker, int score, int[] plays)
        {
            s.Click(Root + "btn_QuickGame");
            GameData.WhoIsOrder = banker;
            GameDataFunc.OnCKBottomConfirm();
            GameData.OrderShape = 1;
            GameData.BankerTrumpNumber = 2;
            GameData.OurLevel = GameData.OtherLevel = GameData.OtherTrumpNumber = 2;
            GameData.TotalScore = score;
            GameData.BeneathCards = new[] { 0x3D, 0x33, 0x34, 0x36, 0x37, 0x38, 0x39, 0x43 };
            GameData.WhoIsFirst = GameData.WhoIsOnTurn = 1;
            int[] order = { 1, 0, 3, 2 };
            for (int i = 0; i < 4; i++)
                SingleGameManager.Instance.GetPlayerManager().GetPlayer(order[i]).MySelfCards = new[] { plays[i] };
            for (int i = 0; i < 4; i++)
            {
                StateParam param = new StateParam();
                param.param = new object[] { plays[i] };
                GameDataFunc.DealGiveCardData(SingleGameManager.Instance.GetPlayerManager().GetPlayer(order[i]), param);
            }
        }

        [Fact]
        public void TheBankerAndTheLevelsMoveAfterAWinAndAfterALoss()
        {
            Session s = new Session("SingleGame");

            // The opponents (seat 0) held the bank; we take the last trick with a king: 110 + 10,
            // and the bottom's king counts double: 140, one level up, and the bank is ours.
            LastTrick(s, 0, 110, new[] { 0x2D, 0x23, 0x24, 0x26 });
            Assert.Equal(StateEnum.Balance, GameData.GameStatus);
            Assert.Equal(140, GameData.ResultTotal);
            Assert.True(GameData.IsMySelfWin);
            Assert.Equal(3, GameData.OurLevel);
            Assert.Equal(1, GameData.WhoIsBanker);
            Assert.Equal(3, GameData.BankerTrumpNumber);

            // The opponents (seat 0) hold the bank again and take the last trick: 20 points, two
            // levels up for them, and the bank passes to seat 2, still theirs.
            LastTrick(s, 0, 20, new[] { 0x23, 0x21, 0x24, 0x26 });
            Assert.False(GameData.IsMySelfWin);
            Assert.Equal(4, GameData.OtherLevel);
            Assert.Equal(2, GameData.WhoIsBanker);
            Assert.Equal(4, GameData.BankerTrumpNumber);
        }
    }
}
