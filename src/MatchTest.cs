/*
 * Manual test hooks for match messages. Each Test method registers a handler for one TSDK
 * notification and then sends the matching request through ChallengeMatchRequest, and the handler
 * writes the response fields to the log. TestMatchPlayerStatus instead enters a game directly
 * through QuickEnterGame and logs a marker.
 */
using ValviDor;
using RenviNor;
using UnityEngine;

public class MatchTest : MonoBehaviour
{

    public void TestMatchIntroduction()
    {
        // Registering before sending the request means a reply that arrives immediately already
        // has a handler; false is passed through as given.
        GameManager.GetTsdkManager().RegisterMessageHandler<RspMatchIntroduction>(TSDKToUnity.OnNotifyMatchIntroduction, false, OnReceiveMatchIntroduction);
        ChallengeMatchRequest.ReqMatchIntroduction();
    }
    public void TestPersonalRecord()
    {
        GameManager.GetTsdkManager().RegisterMessageHandler<RspMatchPersonalRecord>(TSDKToUnity.OnNotifyPersonalRecord, false, OnReceivePersonalRecord);
        ChallengeMatchRequest.ReqMatchPlayerDeatil();
    }
    public void TestMatchSignUp()
    {
        GameManager.GetTsdkManager().RegisterMessageHandler<RspSignUp>(TSDKToUnity.OnNotifyMatchSignUp, false, OnReceiveMatchSignUp);
        ChallengeMatchRequest.ReqJoinGame();
    }
    public void TestMatchQuit()
    {
        // The quit test reuses RspSignUp as its response type, with its own notification ID and
        // handler.
        GameManager.GetTsdkManager().RegisterMessageHandler<RspSignUp>(TSDKToUnity.OnNotifyMatchQuit, false, OnReceiveMatchQuit);
        ChallengeMatchRequest.ReqCancelGame();
    }
    public void TestMatchPlayerStatus()
    {
        // Passes 20243u as QuickEnterGame's first argument, along with -1, -1, null and the NORMAL
        // room type; no response handler is registered for this test.
        QuickEnterGame.Enter(20243u, -1, -1, null, ROOM_TYPE.NORMAL);
        Logger.Log("*****TestMatchPlayerStatus*****");
    }

    public void TestMatchMatchInfo()
    {
        GameManager.GetTsdkManager().RegisterMessageHandler<RspMatchInfo>(TSDKToUnity.OnNotifyMatchMatchInfo, false, OnReceiveMatchInfo);
        ChallengeMatchRequest.ReqMacthInfo();
    }

    #region OnRecieve
    /// <summary>
    /// Handlers take the length first and then the decoded message; ILen is not logged.
    /// </summary>
    void OnReceiveMatchIntroduction(int ILen, RspMatchIntroduction message)
    {
        Logger.Log("MATCH TEST :::RspMatchIntroduction:::====nResultID=>{0}", message.nResultID);
        // Byte-array fields such as szConfig are turned into text with TSDKWrapper.GetString from
        // offset 0 before logging.
        Logger.Log("MATCH TEST :::RspMatchIntroduction:::====szConfig=>{0}", TSDKWrapper.GetString(message.szConfig, 0));
        Logger.Log("MATCH TEST :::RspMatchIntroduction:::====iQueryMatchSessionInterval=>{0}", message.iQueryMatchSessionInterval);
        Logger.Log("MATCH TEST :::RspMatchIntroduction:::====iSecondsLimitToBuyBean=>{0}", message.iSecondsLimitToBuyBean);
        Logger.Log("MATCH TEST :::RspMatchIntroduction:::====iPlayerStatus=>{0}", message.iPlayerStatus);
        Logger.Log("MATCH TEST :::RspMatchIntroduction:::====nMatchNameStrLen=>{0}", message.nMatchNameStrLen);
        Logger.Log("MATCH TEST :::RspMatchIntroduction:::====szMatchNameStr=>{0}", TSDKWrapper.GetString(message.szMatchNameStr, 0));
    }
    void OnReceivePersonalRecord(int ILen, RspMatchPersonalRecord message)
    {
        Logger.Log("MATCH TEST :::RspMatchPersonalRecord:::====iChampionTimes=>{0}", message.iChampionTimes);
        Logger.Log("MATCH TEST :::RspMatchPersonalRecord:::====iMatchTimes=>{0}", message.iMatchTimes);
        Logger.Log("MATCH TEST :::RspMatchPersonalRecord:::====iWinTimes=>{0}", message.iWinTimes);
        Logger.Log("MATCH TEST :::RspMatchPersonalRecord:::====iFinalTimes=>{0}", message.iFinalTimes);
        Logger.Log("MATCH TEST :::RspMatchPersonalRecord:::====iOutOfOpponentsTimes=>{0}", message.iOutOfOpponentsTimes);
        Logger.Log("MATCH TEST :::RspMatchPersonalRecord:::====uUin=>{0}", message.uUin);
    }
    void OnReceiveMatchSignUp(int ILen, RspSignUp message)
    {
        Logger.Log("MATCH TEST :::RspSignUpInfo:::====nResultID=>{0}", message.nResultID);
    }
    /// <summary>
    /// Logs the result ID and both player counts of an RspSignUpInfo message.
    /// </summary>
    void OnReceiveMatchSignUpInfo(int ILen, RspSignUpInfo message)
    {
        Logger.Log("MATCH TEST :::RspSignUpInfo:::====nResultID=>{0}", message.nResultID);
        Logger.Log("MATCH TEST :::RspSignUpInfo:::====iInt32CurPlayerNum=>{0}", message.iInt32CurPlayerNum);
        Logger.Log("MATCH TEST :::RspSignUpInfo:::====iInt32LeftPlayerNum=>{0}", message.iInt32LeftPlayerNum);
    }
    void OnReceiveMatchQuit(int ILen, RspSignUp message)
    {
        Logger.Log("MATCH TEST :::RspSignUpInfo:::====nResultID=>{0}", message.nResultID);
    }
    /// <summary>
    /// Logs every listed RspMatchInfo field in turn; the entry labelled szConfig prints the szDesc
    /// field.
    /// </summary>
    void OnReceiveMatchInfo(int ILen, RspMatchInfo message)
    {
        Logger.Log("MATCH TEST :::RspMatchInfo:::====nResultID=>{0}", message.nResultID);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iMatchSessionID=>{0}", message.iMatchSessionID);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iPlayerStatus=>{0}", message.iPlayerStatus);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iPlayerRoundStatus=>{0}", message.iPlayerRoundStatus);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iRoundIdx=>{0}", message.iRoundIdx);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iRoundPhase=>{0}", message.iRoundPhase);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iGameIdx=>{0}", message.iGameIdx);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iFixRoundNum=>{0}", message.iFixRoundNum);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iRank=>{0}", message.iRank);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iTotalPeople=>{0}", message.iTotalPeople);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iDieOutPoint=>{0}", message.iDieOutPoint);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iPromotionRank=>{0}", message.iPromotionRank);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====bIsNoNeedOutGame=>{0}", message.bIsNoNeedOutGame);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iTableInPlayNum=>{0}", message.iTableInPlayNum);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====shPlayerRankInTable=>{0}", message.shPlayerRankInTable);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iDieOutPlayerTisTable=>{0}", message.iDieOutPlayerTisTable);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iInfoCtrlFlag=>{0}", message.iInfoCtrlFlag);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====szConfig=>{0}", TSDKWrapper.GetString(message.szDesc, 0));
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iPointRadix=>{0}", message.iPointRadix);
        Logger.Log("MATCH TEST :::RspMatchInfo:::====iFixRoundIndex=>{0}", message.iFixRoundIndex);
    }
    void OnReceiveMatchPlayerStatus(int ILen, RspMatchRankData message)
    {
        Logger.Log("MATCH TEST :::RspSignUpInfo:::====nResultID=>{0}", message.nResultID);
    }
    #endregion
}
