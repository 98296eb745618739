/*
 * Sends table gifts and plays incoming gift notifications on the game table. SendGift stamps the
 * static GiftRecords entry for the target, which the info panel reads for its cooldown, and
 * registers a shared response handler before sending. ReceiveGift queues notifications that arrive
 * while the component is enabled. ShowGiftAnimation, driven by InvokeRepeating, handles one every
 * three seconds and stops itself when the queue is empty. A Balance data-layer message stops this
 * loop and clears both the queue and the cooldown records.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ValviDor.Model;

/// <summary>
/// 组织发送、接受礼物消息
/// </summary>
public class GiftSystem : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and by GSPersonalInfoPanelPlugin; it maps target
    /// uin to the local time of the last gift sent.
    /// </summary>
    private static Dictionary<uint, System.DateTime> giftRecords = new Dictionary<uint, System.DateTime>();
    public static Dictionary<uint, System.DateTime> GiftRecords
    {
        get { return giftRecords; }
    }

    /// <summary>
    /// True while the three-second InvokeRepeating loop is scheduled, so ReceiveGift schedules it
    /// at most once.
    /// </summary>
    private bool playingGiftAnimation = false;

    /// <summary>
    /// Indexed by local seat id; ShowGiftAnimation accepts seats 0 to 3 only.
    /// </summary>
    public Transform[] playerFaces;
    public GameObject giftAnimationPrefab;
    public GameObject charmAnimationPrefab;

    public void OnEnable()
    {
        // OnEnable and OnDisable pair the notification handler and the data-layer subscription, so
        // messages are handled only while the component is enabled.
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgNotifyGiveGiftOnTable>(RenviNor.TSDKToUnity.OnNotifyGiveGiftOnTable, false, ReceiveGift);
        GetComponent<PlaySceneData>().OnDataLayerMessage += OnDataLayerMessage;
    }

    public void OnDisable()
    {
        if (GameManager.GetTsdkManager())
        {
            GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.OnNotifyGiveGiftOnTable);
        }
        GetComponent<PlaySceneData>().OnDataLayerMessage -= OnDataLayerMessage;
    }

    public void SendGift(int itemId, short sourceTableId, string sourceNick, uint targetUin)
    {
        // Stamped before sending, so the cooldown starts whatever the server replies.
        GiftRecords[targetUin] = System.DateTime.Now;

        var msg = new RenviNor.U2TMsgRequestGiveGiftOnTable();
        msg.cmd = 228;
        msg.targetUin = targetUin;
        msg.tableId = sourceTableId;
        msg.itemId = itemId;
        msg.nickName = TSDKWrapper.GetBytes(sourceNick, 256);
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgResponseGiveGiftOnTable>(
            (RenviNor.TSDKToUnity)msg.cmd, true, GiftRetHandler);
        GameManager.GetTsdkManager().OnRenviNor(msg);
    }
    private static TSDKWrapper.TSDKHandler<RenviNor.T2UMsgResponseGiveGiftOnTable> giftRetHandler;
    private static TSDKWrapper.TSDKHandler<RenviNor.T2UMsgResponseGiveGiftOnTable> GiftRetHandler
    {
        get
        {
            // Built once and cached, so every SendGift registration passes the same delegate
            // instance.
            return giftRetHandler ?? (giftRetHandler =
                (x, y) =>
                {
                    // 12917 opens a message box whose button opens shop tab 1; any other nonzero
                    // result shows a generic failure prompt.
                    if (y.result == 12917)
                    {
                        UIManager.GetInstance().ShowMessageBox("本局需保留足够豆子用于结算，再买点豆子吧！"
                            , RequestBean.ShowRequestBeanTimeLimit
                            , () => { UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 1); }
                            , false, "quedingbutton", false);
                    }
                    else if (y.result != 0)
                    {
                        Prompt.Show("礼物赠送失败", Prompt.PromptPosition.CENTER, false, 2f);
                    }
                });
        }
    }

    public void ReceiveGift(int iLen, RenviNor.T2UMsgNotifyGiveGiftOnTable message)
    {
        // The first call with delay 0 plays this message at once; later messages wait their turn
        // in three-second steps.
        if (playingGiftAnimation == false)
        {
            // 每3秒播放一种动画
            InvokeRepeating("ShowGiftAnimation", 0, 3);
            playingGiftAnimation = true;
        }

        giftMessageQueue.Enqueue(message);
    }

    private Queue<RenviNor.T2UMsgNotifyGiveGiftOnTable> giftMessageQueue = new Queue<RenviNor.T2UMsgNotifyGiveGiftOnTable>();
    /// <summary>
    /// 显示礼物动画 + 魅力值变动
    /// </summary>
    public void ShowGiftAnimation()
    {
        // An empty queue ends the loop, and the next ReceiveGift restarts it.
        if (giftMessageQueue.Count == 0)
        {
            CancelInvoke("ShowGiftAnimation");
            playingGiftAnimation = false;
            return;
        }

        var message = giftMessageQueue.Dequeue();

        var giftConfigT = GameManager.GetConfigManager().GetConfig<StoreConfig>().GiftConfig;
        // Invalid items, missing players or out-of-range seats drop the message after logging; the
        // queue keeps draining on the next tick.
        var targetVO = giftConfigT.ItemSet.FirstOrDefault(val => val.id == message.itemId);
        if (targetVO == null)
        {
            Logger.Log("Error : Invalid itemId");
            return;
        }

        var sourcePlayer = PlayerDataMgr.Instance.GetPlayerByUin(message.sourceUin);
        var targetPlayer = PlayerDataMgr.Instance.GetPlayerByUin(message.targetUin);
        if (sourcePlayer == null || targetPlayer == null)
        {
            Logger.Log("Error : Player doesn't exist");
            return;
        }

        if (sourcePlayer.localSeatId < 0 || sourcePlayer.localSeatId >= 4 || targetPlayer.localSeatId < 0 || targetPlayer.localSeatId >= 4)
        {
            Logger.Log("Error : Player sourcePlayer.localSeatId={0},targetPlayer.localSeatId={1}", sourcePlayer.localSeatId, targetPlayer.localSeatId);
            return;
        }

        // Avatar positions are converted into this object's local space, where the animations are
        // parented.
        Vector3 sourcePosition = transform.InverseTransformPoint(playerFaces[sourcePlayer.localSeatId].position);
        Vector3 targetPosition = transform.InverseTransformPoint(playerFaces[targetPlayer.localSeatId].position);

        // receiverNames is empty unless a charm result is nonzero. Example: a source result of 1
        // and a target result of 0 give the source nick plus a space.
        string receiverNames = string.Empty;
        bool gotCharm = true;       // gotCharm表示增加魅力
        if (message.sourceCharmResult != 0)
        {
            gotCharm = message.sourceCharmResult == 1;
            receiverNames += sourcePlayer.nickString + " ";
        }
        if (message.targetCharmResult != 0)
        {
            gotCharm = message.targetCharmResult == 1;
            if (message.sourceCharmResult != 0)
            {
                receiverNames += "和 ";
            }
            receiverNames += targetPlayer.nickString + " ";
        }

        var packageVersion = new Ver0(targetVO.version);

        // 版本控制 播放房间内动画
        if (Ver0.Current < packageVersion)
        {
            // On clients too old for this gift, a text prompt appears only when a charm result was
            // nonzero; no animation is created.
            if (receiverNames != string.Empty)
            {
                string msg = sourcePlayer.nickString + " 送给 " + targetPlayer.nickString + " 一个" + targetVO.name;
                Prompt.Show(msg, Prompt.PromptPosition.CENTER, false, 2f);
            }
        }
        else
        {
            GameObject giftAnimation = NGUITools.AddChild(gameObject, giftAnimationPrefab);
            giftAnimation.transform.parent = transform;
            giftAnimation.transform.localScale = Vector3.one;
            giftAnimation.GetComponent<GiftAnimation>().Initialize(sourcePosition, targetPosition, targetVO.animation, targetVO.atlasname);
        }
        // 显示魅力值动画，不需要等到礼物动画播放结束，对齐服务器的逻辑
        ShowCharmAnimation(sourcePlayer.localSeatId, sourcePosition, message.sourceCharmDelta);
        ShowCharmAnimation(targetPlayer.localSeatId, targetPosition, message.targetCharmDelta);
    }

    private void ShowCharmAnimation(int localSeatId, Vector3 position, int charmDelta)
    {
        // A zero delta creates no charm animation.
        if (charmDelta != 0)
        {
            GameObject charmAnimation = NGUITools.AddChild(gameObject, charmAnimationPrefab);
            charmAnimation.transform.parent = transform;
            charmAnimation.transform.localScale = Vector3.one;

            // 座位3的魅力变动数字比头像低90，其余座位比头像高90
            Vector3 charmPosition = (localSeatId == 3 ? position - new Vector3(0, 90) : position + new Vector3(0, 90));
            charmAnimation.GetComponent<CharmChangeAnimation>().Initialize(ValviDor.Model.LocalSeat.LocalSeatHelper.IsMe(localSeatId), charmPosition, charmDelta);
        }
    }

    private void OnDataLayerMessage(DataLayerMessage message)
    {
        // At Balance the queue and the cooldown records are cleared, so cooldowns restart with the
        // next round.
        if (message == DataLayerMessage.Balance)
        {
            CancelInvoke("ShowGiftAnimation");
            playingGiftAnimation = false;
            giftMessageQueue.Clear();
            GiftRecords.Clear();
        }
    }

}
