/*
 * Keeps a history of finished rounds for a four-seat game and shows it in an NGUI dialog. Records
 * arrive through PlaySceneData's data-layer messages. A Balance message makes Record put the
 * latest round at the front of the list. A Reconnect message makes Reconnect rebuild the list from
 * the relay info. ShowGameRecord builds one row per stored record, and CloseGameRecord destroys
 * the dialog. Awake runs before OnEnable in Unity, so psd is already set when the handler
 * subscribes.
 */
using ValviDor.Model;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-seat data for one round, stored in GameRecordItem.PlayerData at the local seat index.
/// </summary>
public class GameRecordPlayerItem
{
    public string Avatar { get; set; }
    public string Nick { get; set; }
    public int Result { get; set; }
}

/// <summary>
/// Banker is a local seat index used to place the banker icon; ShowGameRecord reads PlayerData at
/// indices 0 to 3, so it must hold four entries.
/// </summary>
public class GameRecordItem
{
    public int Banker { get; set; }
    public bool WeWin { get; set; }
    public int OurLevel { get; set; }
    public int OpponentLevel { get; set; }
    public GameRecordPlayerItem[] PlayerData { get; set; }
}

public class GameRecord : MonoBehaviour
{
    public GameObject gameRecordPrefab;
    public GameObject gameRecordRowPrefab;
    GameObject gameRecordDialog;

    /// <summary>
    /// Record keeps this newest first and capped at 60 entries.
    /// </summary>
    List<GameRecordItem> records = new List<GameRecordItem>();

    PlaySceneData psd;

    public void Awake()
    {
        psd = GetComponent<PlaySceneData>();
    }

    public void OnEnable()
    {
        psd.OnDataLayerMessage += OnDataLayerMessage;
    }

    public void OnDisable()
    {
        psd.OnDataLayerMessage -= OnDataLayerMessage;
    }

    public void ShowGameRecord()
    {
        // Each call adds a new dialog under this object; the field holds only the most recent one,
        // which is the one CloseGameRecord destroys.
        gameRecordDialog = NGUITools.AddChild(gameObject, gameRecordPrefab);
        gameRecordDialog.transform.Find("Close Button").GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseGameRecord));

        GameObject scroll = gameRecordDialog.transform.Find("Game Record Scroll").gameObject;

        // The "tips" child stays visible only when there is nothing to list.
        if (records.Count > 0)
        {
            gameRecordDialog.transform.FindChild("tips").gameObject.SetActive(false);
        }

        // Mathf.Clamp returns the minimum when the value is below it, so the loop runs max(count,
        // 4) times: 2 records give 4 rows, 10 records give 10.
        for (int i = 0; i < Mathf.Clamp(records.Count, 4, records.Count); ++i)
        {
            var row = NGUITools.AddChild(scroll, gameRecordRowPrefab).transform;

            if (i < records.Count)
            {
                var record = records[i];
                row.Find("Index/Number").GetComponent<UILabel>().text = (i + 1).ToString();

                // Rows for lost rounds use a different bar sprite.
                if (!record.WeWin)
                {
                    row.Find("Bar").GetComponent<UISprite>().spriteName = "game_record_bar_2";
                }

                var result = new UILabel[2];
                result[0] = row.Find("Result 0").GetComponent<UILabel>();
                result[1] = row.Find("Result 1").GetComponent<UILabel>();

                var level = new UILabel[2];
                level[0] = row.Find("Level 0").GetComponent<UILabel>();
                level[1] = row.Find("Level 1").GetComponent<UILabel>();

                // Column 0 is our side and column 1 the opponent; the winning column gets the
                // orange outline and the losing one grey.
                result[0].effectColor = level[0].effectColor = record.WeWin ? new Color32(189, 103, 19, 255) : new Color32(116, 116, 116, 255);
                result[1].effectColor = level[1].effectColor = record.WeWin ? new Color32(116, 116, 116, 255) : new Color32(189, 103, 19, 255);

                result[0].text = record.WeWin ? "胜" : "败";
                result[1].text = record.WeWin ? "败" : "胜";
                level[0].text = record.OurLevel.ToString();
                level[1].text = record.OpponentLevel.ToString();

                var player = new Transform[4];
                var name = new UILabel[4];
                var delta = new UILabel[4];

                // Expects child transforms named "Player 0" to "Player 3" in the row prefab.
                for (int j = 0; j != 4; ++j)
                {
                    player[j] = row.Find("Player " + j);

                    var pd = record.PlayerData[j];
                    ImageProvider.Instance.SetRemoteImage(player[j].Find("Face").GetComponent<UITexture>(), pd.Avatar, false, false);

                    name[j] = player[j].Find("Nick").GetComponent<UILabel>();
                    name[j].text = pd.Nick;

                    delta[j] = player[j].Find("Coin").GetComponent<UILabel>();
                    // Helper.GetDeltaString turns the signed result into the label text.
                    delta[j].text = Helper.GetDeltaString(pd.Result);
                }

                // Places the icon at a fixed offset from the banker's player slot, so Banker must
                // be 0 to 3.
                row.Find("Banker Icon").localPosition = player[record.Banker].localPosition + new Vector3(-25.0f, -20.0f);

                name[3].color = name[1].color = record.WeWin ? new Color32(179, 83, 25, 255) : new Color32(104, 104, 104, 255);
                name[2].color = name[0].color = record.WeWin ? new Color32(104, 104, 104, 255) : new Color32(179, 83, 25, 255);

                delta[3].color = delta[1].color = record.WeWin ? new Color32(254, 89, 0, 255) : new Color32(116, 116, 116, 255);
                delta[2].color = delta[0].color = record.WeWin ? new Color32(116, 116, 116, 255) : new Color32(254, 89, 0, 255);
            }
            else
            {
                // Filler rows beyond the stored records are created but made fully transparent.
                row.GetComponent<UIWidget>().alpha = 0.0f;
            }
        }

        // The grid lays out all added rows on its next update.
        scroll.GetComponent<UIGrid>().repositionNow = true;
    }

    public void CloseGameRecord()
    {
        Object.Destroy(gameRecordDialog);
        gameRecordDialog = null;
    }

    public void OnDataLayerMessage(DataLayerMessage message)
    {
        // Messages other than Balance and Reconnect are ignored.
        if (message == DataLayerMessage.Balance)
        {
            Logger.Log("Receive Balance");
            Record();
        }
        else if (message == DataLayerMessage.Reconnect)
        {
            Logger.Log("Receive Reconnect");
            Reconnect();
        }
    }

    void Reconnect()
    {
        // May be null, which the loop condition checks before reading nTLVNum.
        var replayInfo = psd.m_RelayInfo;

        for (int index = 0; replayInfo != null && index < replayInfo.nTLVNum; ++index)
        {
            // Only the first TLV entry of this type is read; the break below ends the search.
            if (replayInfo.astTLVInfo[index].nType == 10003)
            {
                int recordNum = replayInfo.astTLVInfo[index].stValue.stGameRecords.iRecordsNum;

                // A reconnect that reports no records leaves the current list untouched.
                if (recordNum > 0)
                {
                    records.Clear();
                }

                for (int i = 0; i < recordNum; ++i)
                {
                    var item = new GameRecordItem();

                    // Score and Level are indexed by this seat id; the opponent level reads the
                    // next seat, wrapping 3 to 0.
                    var our = PlayerDataMgr.Instance.MySeatId;

                    item.Banker = psd.GetLocalSeatFrom(replayInfo.astTLVInfo[index].stValue.stGameRecords.astRecords[i].nBanker);
                    // A score of zero counts as not winning.
                    item.WeWin = replayInfo.astTLVInfo[index].stValue.stGameRecords.astRecords[i].Score[our] > 0;
                    item.OurLevel = replayInfo.astTLVInfo[index].stValue.stGameRecords.astRecords[i].Level[our];
                    item.OpponentLevel = replayInfo.astTLVInfo[index].stValue.stGameRecords.astRecords[i].Level[(our + 1) % 4];
                    item.PlayerData = new GameRecordPlayerItem[4];

                    for (int j = 0; j < 4; ++j)
                    {
                        var playerItem = new GameRecordPlayerItem();
                        // Nick and avatar come from local seat j, while the score is read at the
                        // server seat mapped from j.
                        var playerData = PlayerDataMgr.Instance.M_PlayerData[j];

                        playerItem.Avatar = playerData.avatarUrl;
                        playerItem.Nick = playerData.nickString;
                        playerItem.Result = replayInfo.astTLVInfo[index].stValue.stGameRecords.astRecords[i].Score[PlayerDataMgr.Instance.GetServerSeatFrom(j)];

                        item.PlayerData[j] = playerItem;
                    }

                    records.Add(item);
                }

                break;
            }
        }
    }

    public void Record()
    {
        var record = new GameRecordItem();

        // Reads the values psd holds when the Balance message arrives.
        record.Banker = psd.whoPreviousBanker;
        record.WeWin = psd.IsWinner(1);
        record.OurLevel = psd.OurLastLevel;
        record.OpponentLevel = psd.OtherLastLevel;
        record.PlayerData = new GameRecordPlayerItem[4];

        for (int i = 0; i != 4; ++i)
        {
            var playerItem = new GameRecordPlayerItem();
            var playerData = PlayerDataMgr.Instance.M_PlayerData[i];

            playerItem.Avatar = playerData.avatarUrl;
            playerItem.Nick = playerData.nickString;
            playerItem.Result = psd.GetResultScoreOrMoneyByLocalSeatID(i);

            record.PlayerData[i] = playerItem;
        }

        // Inserting at 0 keeps newest first; when a 61st entry arrives, the one at index 60 (the
        // oldest) is dropped.
        records.Insert(0, record);

        if (records.Count > 60)
        {
            records.RemoveAt(60);
        }
    }

    /// <summary>
    /// Only empties the list; rows already built in an open dialog stay as they are.
    /// </summary>
    public void ClearGameRecords()
    {
        records.Clear();
    }
}
