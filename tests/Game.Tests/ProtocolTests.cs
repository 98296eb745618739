using System.Linq;
using Host;
using RenviNor;
using tsf4g_tdr_csharp;
using ValviDor.Model;
using Xunit;
using ZalnoMex;

// The game messages (ZalnoMex) on the TDR runtime: a request as the client sends it through
// TSDKWrapper.SendGameMessage, and a notify unpacked the way GameMsgCenter's handler does it.
[Collection("Session")]
public class ProtocolTests
{
    // What the server side pushes: a SoNotifyMsgTV in the body of a T2UMsgGameMsg.
    static T2UMsgGameMsg Push(SoNotifyMsgTV notify)
    {
        T2UMsgGameMsg gameMsg = new T2UMsgGameMsg();
        gameMsg.byMessageBody = new byte[32768];
        int used = 0;
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, notify.pack(ref gameMsg.byMessageBody, gameMsg.byMessageBody.Length, ref used, 0));
        gameMsg.nMessageLen = used;
        return gameMsg;
    }

    // The client's automatic play (GameMsgCenter.requestAutoPlay, sent by TSDKWrapper.SendGameMessage)
    // at the player's turn: the chosen card, in its TLV unit, is the one the server plays.
    [Fact]
    public void RequestPacksIntoTheGameMessageAndReadsBack()
    {
        Session s = TableTests.Deal();
        PlaySceneData psd = PlaySceneData.Instance;
        TableTests.Until(s, () => TableTests.MyTurn(psd));
        int card = psd.m_MySelfCards[psd.m_MySelfCards.Length - 1];
        int held = psd.m_MySelfCards.Count(c => c == card), count = psd.m_MySelfCards.Length;
        GameMsgCenter.Instance.requestAutoPlay(new[] { card });
        s.Wait(0.5f);
        Assert.Equal(count - 1, psd.m_MySelfCards.Length);
        Assert.Equal(held - 1, psd.m_MySelfCards.Count(c => c == card));
    }

    [Fact]
    public void NotifyBodyUnpacksIntoTheMessageGameMsgCenterDispatches()
    {
        SoNotifyMsgTV notify = new SoNotifyMsgTV();
        notify.iType = ZalnoMexMacros.CMD_NOTIFY_SET_BENEATH_START;
        TCMD_NOTIFY_SET_BENEATH_START start = (TCMD_NOTIFY_SET_BENEATH_START)notify.stValue.select(notify.iType);
        start.nSetBeneathTotalSecond = 30;
        start.nBeneathCardLen = 8;
        for (short i = 0; i < 8; i++)
        {
            start.BeneathCardList[i] = (short)(0x11 + i);
        }
        start.nTLVNum = 1;
        start.astTLVInfo[0].nType = ZalnoMexMacros.EM_DOWN_TLV_NOTIFY_ROUNDID;
        TRoundID round = (TRoundID)start.astTLVInfo[0].stValue.select(ZalnoMexMacros.EM_DOWN_TLV_NOTIFY_ROUNDID);
        System.Text.Encoding.ASCII.GetBytes("R-2026-1").CopyTo(round.szRoundID, 0);

        T2UMsgGameMsg gameMsg = Push(notify);

        // GameMsgCenter's handler, step by step.
        int pos = 0;
        SoNotifyMsgTV recv = new SoNotifyMsgTV();
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, recv.unpack(ref gameMsg.byMessageBody, gameMsg.nMessageLen, ref pos, 0));
        Assert.Equal(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_BENEATH_START, (SJ_MSG_NOTIFY_TYPE)recv.iType);
        TCMD_NOTIFY_SET_BENEATH_START got = recv.stValue.stNOTIFY_SET_BENEATH_START;
        Assert.Equal(30, got.nSetBeneathTotalSecond);
        Assert.Equal(8, got.nBeneathCardLen);
        Assert.Equal(new short[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 }, got.BeneathCardList);
        Assert.Equal(1, got.nTLVNum);
        Assert.Equal(32, got.astTLVInfo[0].nLen);
        Assert.Equal("R-2026-1", System.Text.Encoding.ASCII.GetString(got.astTLVInfo[0].stValue.stRoundID.szRoundID, 0, TdrTypeUtil.cstrlen(got.astTLVInfo[0].stValue.stRoundID.szRoundID)));
    }
}
