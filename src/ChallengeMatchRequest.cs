/*
 * Sends challenge-match requests from the Unity side. Each static method creates its own request
 * object, sets cmdId from the matching UnityToTSDK value, writes a marker line to Logger, and
 * passes the request to OnRenviNor on the manager returned by GameManager.GetTsdkManager(). The
 * methods share no state and take no parameters, so each call sends exactly one request, and they
 * can be called in any order. Joining maps to the ReqMatchSignup command id, and cancelling maps
 * to ReqMatchQuit.
 */
using UnityEngine;
using RenviNor;
using ValviDor;

public class ChallengeMatchRequest
{
	public static void ReqMatchIntroduction()
	{
		U2TChallengeMatchIntroductionReq req = new U2TChallengeMatchIntroductionReq();
		req.cmdId = (int)UnityToTSDK.ReqMatchIntroduction;
		
		Logger.Log("*****ReqMatchIntroduction*****");       

        GameManager.GetTsdkManager().OnRenviNor(req);
	}
    public static void ReqMatchPlayerDeatil()
    {
        U2TChallengeMatchPlayerDeatilReq req = new U2TChallengeMatchPlayerDeatilReq();
        req.cmdId = (int)UnityToTSDK.ReqMatchPlayerDeatil;

        Logger.Log("*****ReqMatchRank*****");

        GameManager.GetTsdkManager().OnRenviNor(req);
    }
    public static void ReqJoinGame()
    {
        U2TChallengeJoinReq req = new U2TChallengeJoinReq();
        req.cmdId = (int)UnityToTSDK.ReqMatchSignup;

        Logger.Log("*****ReqJoinGame*****");

        GameManager.GetTsdkManager().OnRenviNor(req);
    }
    public static void ReqCancelGame()
    {
        U2TChallengeUnJoinReq req = new U2TChallengeUnJoinReq();
        req.cmdId = (int)UnityToTSDK.ReqMatchQuit;

        Logger.Log("*****ReqCancelGame*****");

        GameManager.GetTsdkManager().OnRenviNor(req);
    }
    public static void ReqMacthInfo()
    {
        U2TChallengeMatchInfoReq req = new U2TChallengeMatchInfoReq();
        req.cmdId = (int)UnityToTSDK.ReqMatchInfo;

        Logger.Log("****ReqMacthInfo*****");

        GameManager.GetTsdkManager().OnRenviNor(req);
    }
	public static void ReqMatchRank()
	{
		U2TChallengeMatchRankReq req = new U2TChallengeMatchRankReq();
		req.cmdId = (int)UnityToTSDK.ReqMatchRank;
		
		Logger.Log("*****ReqMatchRank*****");

		GameManager.GetTsdkManager().OnRenviNor(req);
	}
}
