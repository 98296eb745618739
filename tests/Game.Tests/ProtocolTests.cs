using System;
using System.Runtime.InteropServices;
using RenviNor;
using tsf4g_tdr_csharp;
using Xunit;
using ZalnoMex;

// The game messages (ZalnoMex) on the TDR runtime, packed and unpacked the way TSDKWrapper.SendGameMessage
// and GameMsgCenter's notify handler do it.
public class ProtocolTests
{
    const int MAX_GAMEMESSAGE_LENGTH = 1024; // TSDKWrapper.MAX_GAMEMESSAGE_LENGTH

    // TSDKWrapper.SendGameMessage: SJReqMsgTV packed into the body of a U2TMsgGameMessage.
    static U2TMsgGameMessage SendGameMessage(int type, USJReqMsgTVValue value)
    {
        SJReqMsgTV requestBody = new SJReqMsgTV();
        requestBody.iType = type;
        requestBody.stValue = value;
        U2TMsgGameMessage msg = new U2TMsgGameMessage();
        int usedsize = 0;
        msg.messageBody = new byte[MAX_GAMEMESSAGE_LENGTH];
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, requestBody.pack(ref msg.messageBody, MAX_GAMEMESSAGE_LENGTH, ref usedsize, 0));
        msg.cmdId = (int)UnityToTSDK.SendGameMessage;
        msg.msgBodyLen = usedsize;
        return msg;
    }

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

    [Fact]
    public void RequestPacksIntoTheGameMessageAndReadsBack()
    {
        // Built as GameMsgCenter.requestAutoPlay builds it: the chosen cards ride in a TLV unit of type 3.
        USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
        TCMD_REQUEST_TRUST_ON_GIVE_CARDS request = new TCMD_REQUEST_TRUST_ON_GIVE_CARDS();
        request.nTLVNum = 1;
        request.astTLVInfo[0].nType = 3;
        request.astTLVInfo[0].nLen = 108;
        TChooseCards cards = (TChooseCards)request.astTLVInfo[0].stValue.select(3);
        int[] mySelectCards = { 0x13, 0x24, 0x4e };
        for (int i = 0; i < mySelectCards.Length; i++)
        {
            cards.Cards[i] = mySelectCards[i];
        }
        cards.iCardsNum = mySelectCards.Length;
        msgBody.stREQUEST_TRUST_ON_GIVE_CARDS = request;

        U2TMsgGameMessage msg = SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST_ON_GIVE_CARDS, msgBody);

        // The struct as it goes to the SDK: cmdId first, then the length and the body, type in net order.
        int size = Marshal.SizeOf(msg);
        IntPtr p = Marshal.AllocHGlobal(size);
        Marshal.StructureToPtr(msg, p, false);
        byte[] wire = new byte[size];
        Marshal.Copy(p, wire, 0, size);
        Marshal.FreeHGlobal(p);
        Assert.Equal(300, BitConverter.ToInt32(wire, 0));
        int bodyLen = BitConverter.ToInt32(wire, 4);
        Assert.Equal(new byte[] { 0, 0, 0, 32 }, wire[8..12]);

        byte[] body = wire[8..(8 + bodyLen)];
        SJReqMsgTV received = new SJReqMsgTV();
        int pos = 0;
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, received.unpack(ref body, bodyLen, ref pos, 0));
        Assert.Equal(bodyLen, pos);
        Assert.Equal(32, received.iType);
        TCMD_REQUEST_TRUST_ON_GIVE_CARDS got = received.stValue.stREQUEST_TRUST_ON_GIVE_CARDS;
        Assert.Equal(1, got.nTLVNum);
        Assert.Equal(3, got.astTLVInfo[0].nType);
        Assert.Equal(4 + 3 * 4, got.astTLVInfo[0].nLen);
        Assert.Equal(3, got.astTLVInfo[0].stValue.stChooseCards.iCardsNum);
        Assert.Equal(mySelectCards, got.astTLVInfo[0].stValue.stChooseCards.Cards[..3]);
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

    [Fact]
    public void UnknownSelectorIsSkippedByItsDeclaredLength()
    {
        // Two TLV units; the first one's type is then changed to one this client does not know.
        SoNotifyMsgTV notify = new SoNotifyMsgTV();
        notify.iType = ZalnoMexMacros.CMD_NOTIFY_CLIENT_MSG;
        TCMD_NOTIFY_CLIENT_MSG msg = (TCMD_NOTIFY_CLIENT_MSG)notify.stValue.select(notify.iType);
        msg.iChair = 2;
        msg.nTLVNum = 2;
        msg.astTLVInfo[0].nType = (short)ZalnoMexMacros.EM_DOWN_TLV_NOTIFY_PLAY_TIMEOUT;
        msg.astTLVInfo[0].stValue.iPlayTimeOut = 15;
        msg.astTLVInfo[1].nType = (short)ZalnoMexMacros.EM_DOWN_TLV_NOTIFY_PARTNER_MEET_AGAIN;
        TTransBuffer text = (TTransBuffer)msg.astTLVInfo[1].stValue.select(ZalnoMexMacros.EM_DOWN_TLV_NOTIFY_PARTNER_MEET_AGAIN);
        text.iBufferLen = 2;
        text.szBuffer[0] = (sbyte)'h';
        text.szBuffer[1] = (sbyte)'i';
        T2UMsgGameMsg gameMsg = Push(notify);
        // iType, iEno, iChair, nTLVNum, then the first unit's type.
        gameMsg.byMessageBody[14] = 0x03;
        gameMsg.byMessageBody[15] = 0x09;

        int pos = 0;
        SoNotifyMsgTV recv = new SoNotifyMsgTV();
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, recv.unpack(ref gameMsg.byMessageBody, gameMsg.nMessageLen, ref pos, 0));
        TCMD_NOTIFY_CLIENT_MSG got = recv.stValue.stNOTIFY_CLIENT_MSG;
        Assert.Equal(0x0309, got.astTLVInfo[0].nType);
        Assert.Null(got.astTLVInfo[0].stValue.select(0x0309));
        Assert.Equal(0, got.astTLVInfo[0].stValue.iPlayTimeOut);
        Assert.Equal(2, got.astTLVInfo[1].stValue.stTransBuffer.iBufferLen);
        Assert.Equal((sbyte)'i', got.astTLVInfo[1].stValue.stTransBuffer.szBuffer[1]);
        Assert.Equal(gameMsg.nMessageLen, pos);

        // A notify type with no payload class carries its header only and reads back as such.
        SoNotifyMsgTV bare = new SoNotifyMsgTV();
        bare.iType = 9999;
        Assert.Null(bare.stValue.select(bare.iType));
        Assert.Equal(8, Push(bare).nMessageLen);
    }

    [Fact]
    public void ShortBufferGivesTheReadErrorAndNoThrow()
    {
        SoNotifyMsgTV notify = new SoNotifyMsgTV();
        notify.iType = ZalnoMexMacros.CMD_NOTIFY_DOUBLE_RESULT;
        TCMD_NOTIFY_DOUBLE_RESULT result = (TCMD_NOTIFY_DOUBLE_RESULT)notify.stValue.select(notify.iType);
        result.nSeatID = 1;
        result.iPublicRatio = 2;
        result.DoubleRatio = new int[] { 1, 2, 4, 1 };
        T2UMsgGameMsg gameMsg = Push(notify);

        int pos = 0;
        SoNotifyMsgTV recv = new SoNotifyMsgTV();
        TdrError.ErrorType ret = recv.unpack(ref gameMsg.byMessageBody, gameMsg.nMessageLen - 3, ref pos, 0);
        Assert.Equal(TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ, ret);
        Assert.True(pos <= gameMsg.nMessageLen - 3);
        Assert.Equal(new[] { 1, 2, 4, 0 }, recv.stValue.stNOTIFY_DOUBLE_RESULT.DoubleRatio);
    }

    [Fact]
    public void CountBeyondItsCapIsRefusedByPack()
    {
        // GameMsgCenter.requestGiveCard takes the count from the array; 40 cards is one above the 39 slots.
        USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
        TCMD_REQUEST_GIVE_CARDS request = new TCMD_REQUEST_GIVE_CARDS();
        int[] dCards = new int[40];
        request.iCardnum = dCards.Length;
        request.m_cards = dCards;
        msgBody.stREQUEST_GIVE_CARDS = request;
        SJReqMsgTV requestBody = new SJReqMsgTV();
        requestBody.iType = (int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_GIVE_CARDS;
        requestBody.stValue = msgBody;
        byte[] buffer = new byte[MAX_GAMEMESSAGE_LENGTH];
        int usedsize = 0;
        Assert.Equal(TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT, requestBody.pack(ref buffer, MAX_GAMEMESSAGE_LENGTH, ref usedsize, 0));
        Assert.Equal(0, usedsize);
    }
}
