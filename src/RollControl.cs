/*
 * Runs a scrolling marquee of text lines for the match lobby. requestRollText registers a reply
 * handler, then sends a request whose match id comes from config, and the lines in the reply are
 * queued five times over. RefreshRollText shows one queued line, slides it left with iTween and is
 * called again on completion until the queue runs empty.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class RollControl : MonoBehaviour
{
    private Queue<string> RollQueue;
    private UILabel RollText;

    void Start()
    {
        initRollQueue();
        requestRollText(Lobby.Match.MatchLobbyPanel.Type);
    }

    private Lobby.Match.MatchLobbyPanel _matchLobbyPanel = null;

    public void SetParent(Lobby.Match.MatchLobbyPanel matchPanel)
    {
        _matchLobbyPanel = matchPanel;
    }

    public void initRollQueue()
    {
        if (RollQueue != null)
        {
            RollQueue.Clear();
        }
        else
        {
            RollQueue = new Queue<string>();
        }
        RollText = transform.Find("RollText").GetComponent<UILabel>();
        // Each reset also hides the label, so resetting between lines stops the visible marquee.
        RollText.gameObject.SetActive(false);
    }

    public void requestRollText(Lobby.Match.MatchType Type)
    {
        // Clears lines left from an earlier request before anything else, even for non-Olympic
        // types, which return right after.
        initRollQueue();

        if (Type != Lobby.Match.MatchType.Olympic)
        {
            return;
        }

        // Registered before the request is sent so the reply always finds a handler; the lobby
        // type is checked again because it may have changed while waiting.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UResRollText>(RenviNor.TSDKToUnity.OnNotifyRollTextInfo, (msgSeqId, message) =>
        {
            if (Lobby.Match.MatchLobbyPanel.Type != Lobby.Match.MatchType.Olympic)
            {
                return;
            }

            var recvList = message;

            if (recvList.nMarqueeListLen > 0)
            {
                var dataList = new string[recvList.nMarqueeListLen];
                for (var i = 0; i < recvList.nMarqueeListLen; i++)
                {
                    var dataItem = recvList.astMarqueeList[i];
                    // Each entry carries a byte buffer and its used length, and only that many
                    // bytes are decoded as UTF-8.
                    dataList[i] = Encoding.UTF8.GetString(dataItem.szText, 0, dataItem.nTextLen);
                }

                // 循环设置5次。
                for (var j = 0; j < 5; j++)
                {
                    // Example: a reply with 3 lines queues 15 entries, the whole list repeated in
                    // order.
                    for (var i = 0; i < dataList.Length; i++)
                    {
                        RollQueue.Enqueue(dataList[i]);
                    }
                }

                RefreshRollText();
            }
        }, () => { }, 5);


        var req = new RenviNor.U2TReqRollText();
        req.cmdId = (int)RenviNor.UnityToTSDK.ReqRollText;

        // Used when the config has no roll section.
        req.nMatchId = 24301;
        Config.Match.Root mc = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
        if (mc != null && mc.RollType != null && mc.RollType.TypeOfRoll != null)
        {
            switch (Type)
            {
                case Lobby.Match.MatchType.Olympic:
                    //导入配置
                    req.nMatchId = mc.RollType.TypeOfRoll.Olympic.Value;
                    break;
                case Lobby.Match.MatchType.Challenge:
                    req.nMatchId = mc.RollType.TypeOfRoll.Challenge.Value;
                    break;
            }
        }

        req.nGameId = ValviDorPublicDefine.GAMEID;
        GameManager.GetTsdkManager().OnRenviNor(req);
    }

    //数据滚动
    private void RefreshRollText()
    {
        RollText.gameObject.SetActive(false);
        // Each line starts at x = 402 and ends at -(width + 400), so a 300-wide label travels 1102
        // units, which at speed 70 after the 3-second delay takes about 15.7 seconds.
        RollText.transform.localPosition = new Vector2(402, 0);

        if (RollQueue != null && RollQueue.Count > 0)
        {
            var rollContent = RollQueue.Dequeue();
            RollText.text = rollContent;
            var disappearPos = -(RollText.width + 400);

            RollText.gameObject.SetActive(true);
            iTween.MoveTo(RollText.gameObject, iTween.Hash("position", new Vector3(disappearPos, 0, 0), "speed",
                70, "islocal", true, "delay", 3, "EaseType", "linear", "oncomplete", "RefreshRollText",
                "oncompletetarget", gameObject));
        }
        else
        {
            // An empty queue resets and hides the label, ending the oncomplete chain.
            initRollQueue();
        }
    }
}
