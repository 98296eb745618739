/*
 * Shows in a label the total online players for one kind of scene. On enable it subscribes to
 * SceneOnlineNum updates and collects the scene IDs to count into ScencesId. With Match set these
 * are match IDs; otherwise they are config scenes whose FieldType equals ScenceType. It then sends
 * one online-number request. Each update for a known ID replaces that ID's count and rewrites the
 * label with the sum. When OlympicMatch is set, a coroutine also polls Olympic and Tst joined
 * counts every 30 seconds. GetAllCount and ShowMatchNumber share _olympicAndTSTNum and
 * _changeTabNum, so whichever runs last shows the combined total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RenviNor;
using ValviDor;
using Config;
using Olympic;
using Tst;

public class GetScencePlayerCount : MonoBehaviour
{
    public int ScenceType;
    public UILabel PlayCountlabel;
    public bool Match = false;

    public bool OlympicMatch = false;

    /// <summary>
    /// Maps each scene ID to its latest online count; only IDs added by SetList are counted, and
    /// updates for other IDs are ignored.
    /// </summary>
    private Dictionary<uint, int> ScencesId = new Dictionary<uint, int>();

    /// <summary>
    /// Latest Olympic plus Tst joined count stored by ShowMatchNumber; GetAllCount adds it to the
    /// total only when Match is set.
    /// </summary>
    private int _olympicAndTSTNum = 0;
    /// <summary>
    /// Scene-count sum last stored by GetAllCount, which sets it only when Match is set;
    /// ShowMatchNumber adds it to its own total.
    /// </summary>
    private int _changeTabNum = 0;
    void OnEnable()
    {
        SceneOnlineNum.OnOnlineNumberUpdate += DataBack;
        SetList();//初始化场次类型
        RefreshOnlineNumber();
        // Shows 0 until DataBack reports counts for the listed scenes.
        PlayCountlabel.text = "0";

        if (OlympicMatch)
        {
            StartCoroutine("RefreshMatchNumber");
        }
    }

    void DataBack(uint Sid, int Num)
    {
        if (ScencesId.ContainsKey(Sid))
        {
            ScencesId[Sid] = Num;
            PlayCountlabel.text = GetAllCount() + "";
        }
    }

    /// <summary>
    /// 初始化场景类别
    /// </summary>
    void SetList()
    {
        if (Match)
        {
            Config.Match.Root root = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
            int len = 0;
            if (root != null && root.Match != null)
            {
                len = root.Match.Length;
                for (int i = 0; i < len; i++)
                {
                    // From the plain match list only "challenge" entries are taken, and only when
                    // ScenceType is 11; the breakthrough and speed lists below are taken for any
                    // ScenceType.
                    if (root.Match[i]._type == "challenge" && ScenceType == 11)
                    {
                        ScencesId[root.Match[i].ID] = 0;
                    }
                }
            }

            if (root != null && root.BreakthroughMatch != null)
            {
                len = root.BreakthroughMatch.Length;
                for (int i = 0; i < len; i++)
                {
                    ScencesId[root.BreakthroughMatch[i].ID] = 0;
                }
            }

            if (root != null && root.SpeedMatch != null)
            {
                len = root.SpeedMatch.Length;
                for (int i = 0; i < len; i++)
                {
                    ScencesId[root.SpeedMatch[i].ID] = 0;
                }
            }
        }
        else
        {
            IOSPrivateConfig _config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
            IEnumerator enumerator = null;
            if (_config.NewSceneDetailList != null)
            {
                enumerator = _config.NewSceneDetailList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    NewSceneDetailItem newSceneDetailItem = (NewSceneDetailItem)enumerator.Current;
                    //场景类型需要小心
                    if (newSceneDetailItem.FieldType == ScenceType)
                    {
                        ScencesId[newSceneDetailItem.SceneID] = 0;
                    }
                }
            }
        }

    }

    int GetAllCount()
    {
        int count = 0;
        foreach (int num in ScencesId.Values)
        {
            count += num;
        }

        // Example: scene counts 5 and 7 with an Olympic/Tst total of 20 give 32 when Match is set,
        // and 12 otherwise.
        if (Match)
        {
            _changeTabNum = count;
            count += _olympicAndTSTNum;
        }

        return count;
    }

    /// <summary>
    /// 查询人数
    /// </summary>
    void RefreshOnlineNumber()
    {
        U2TMsgOnlineNumber Msg;
        Msg.cmdId = (int)UnityToTSDK.OnlineNumber;
        Msg.shGameID = ValviDorPublicDefine.GAMEID;
        GameManager.GetTsdkManager().OnRenviNor(Msg);
    }

    void OnDisable()
    {
        // Stopping by name matches the string-started coroutine in OnEnable; unsubscribing keeps a
        // disabled object from receiving updates.
        StopCoroutine("RefreshMatchNumber");
        SceneOnlineNum.OnOnlineNumberUpdate -= DataBack;
    }

    IEnumerator RefreshMatchNumber()
    {
        Olympic.VolatileProvider.FetchOlympicVolatile(() =>
    {
        ShowMatchNumber();
    });
        // Waits about one frame between the Olympic and the Tst fetch.
        yield return new WaitForSeconds(Time.deltaTime);
        Tst.VolatileProvider.FetchTstVolatile(() =>
    {
        ShowMatchNumber();
    });

        while (true)
        {
            // Polls both providers again every 30 seconds until OnDisable stops the coroutine.
            yield return new WaitForSeconds(30f);
            Olympic.VolatileProvider.FetchOlympicVolatile(() =>
        {
            ShowMatchNumber();
        });
            yield return new WaitForSeconds(Time.deltaTime);
            Tst.VolatileProvider.FetchTstVolatile(() =>
        {
            ShowMatchNumber();
        });
        }
    }

    void ShowMatchNumber()
    {
        int number1 = 0;
        foreach (Olympic.Volatile volatile1 in Olympic.VolatileProvider.Value.Values)
        {
            number1 += volatile1.CurrentJoinedCount;
        }

        // The Tst provider's values are also Olympic.Volatile, so both loops sum
        // CurrentJoinedCount the same way.
        foreach (Olympic.Volatile volatile1 in Tst.VolatileProvider.Value.Values)
        {
            number1 += volatile1.CurrentJoinedCount;
        }

        _olympicAndTSTNum = number1;

        // _changeTabNum stays 0 unless Match is set, so without Match the label shows only the
        // Olympic and Tst total.
        number1 += _changeTabNum;

        PlayCountlabel.text = number1 + "";
    }
}
