// Part of the stand-in for the native SDK and the game server (not the real ones): the store's
// replies. Spending beans or diamonds on goods of StreamingAssets/item.xml.243 (refused with 1004
// when the balance is short), the bag, the scene skin in use and the customize configs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        // The lucky wheel: its config id (the free wheel's while the day's free spin is left: no
        // diamond price), each player's spins by day (the first of a day is free).
        public const int WheelConfigId = 201;
        public const int FreeWheelConfigId = 200;
        static readonly Dictionary<string, int> wheelSpins = new Dictionary<string, int>();
        static readonly Random wheel = new Random();

        static string WheelDay() { return Self.Uin + "@" + DateTime.Today.ToString("yyyy-MM-dd"); }

        public static int WheelSpinsToday { get { int n; wheelSpins.TryGetValue(WheelDay(), out n); return n; } }

        static int WheelFreeSpins { get { return WheelSpinsToday == 0 ? 1 : 0; } }

        // A wheel's config at the given diamond price: four rewards, each named on its slot.
        static string Roulette(int price)
        {
            return "<RouletteConfig><DiamondPrice>" + price + "</DiamondPrice><MaxRouletteItem>4</MaxRouletteItem><RouletteItems>"
                + "<item strItemType=\"bean\" strItemID=\"40000001\" nItemNum=\"1000\" strIconURL=\"\" strItemName=\"Beans\" strExtraDesc=\"\" strItemNameOnWheel=\"1000 Beans\" />"
                + "<item strItemType=\"bean\" strItemID=\"40000001\" nItemNum=\"2000\" strIconURL=\"\" strItemName=\"Beans\" strExtraDesc=\"\" strItemNameOnWheel=\"2000 Beans\" />"
                + "<item strItemType=\"diamond\" strItemID=\"40000010\" nItemNum=\"5\" strIconURL=\"\" strItemName=\"Diamonds\" strExtraDesc=\"\" strItemNameOnWheel=\"5 Diamonds\" />"
                + "<item strItemType=\"tool\" strItemID=\"3\" nItemNum=\"1\" strIconURL=\"\" strItemName=\"Card counter\" strExtraDesc=\"\" strItemNameOnWheel=\"Card counter\" />"
                + "</RouletteItems></RouletteConfig>";
        }

        // Customize configs by id, as the server keeps them (XML text); an id not here goes out empty.
        public static Dictionary<int, string> CustomizeConfigs = new Dictionary<int, string>
        {
            { 2, "<BrokeShopConfig><BrokeBuyBeanData><item strProductID=\"243000003\" nPrice=\"80\" nOriginalPrice=\"100\" nProductNum=\"120000\" strDiscount=\"8折\" /></BrokeBuyBeanData><MarqueeText>Beans at a discount</MarqueeText></BrokeShopConfig>" },
            // the five days of the login rewards that the wheel's window shows
            { 100, "<ContLoginRewards><RewardItems>"
                + "<item strItemType=\"bean\" strItemID=\"40000001\" nItemNum=\"500\" strIconURL=\"\" strItemName=\"Beans\" strExtraDesc=\"\" strDayIndex=\"1\" strItemNameOnWheel=\"500\" />"
                + "<item strItemType=\"bean\" strItemID=\"40000001\" nItemNum=\"1000\" strIconURL=\"\" strItemName=\"Beans\" strExtraDesc=\"\" strDayIndex=\"2\" strItemNameOnWheel=\"1000\" />"
                + "<item strItemType=\"bean\" strItemID=\"40000001\" nItemNum=\"1500\" strIconURL=\"\" strItemName=\"Beans\" strExtraDesc=\"\" strDayIndex=\"3\" strItemNameOnWheel=\"1500\" />"
                + "<item strItemType=\"bean\" strItemID=\"40000001\" nItemNum=\"2000\" strIconURL=\"\" strItemName=\"Beans\" strExtraDesc=\"\" strDayIndex=\"4\" strItemNameOnWheel=\"2000\" />"
                + "<item strItemType=\"bean\" strItemID=\"40000001\" nItemNum=\"2500\" strIconURL=\"\" strItemName=\"Beans\" strExtraDesc=\"\" strDayIndex=\"5\" strItemNameOnWheel=\"2500\" />"
                + "</RewardItems></ContLoginRewards>" },
            { WheelConfigId, Roulette(10) },
            { FreeWheelConfigId, Roulette(0) },
            { 130, "<AllSelectUIActivities><SelectUIActivities><imageName>lucky</imageName><activitiesUrl></activitiesUrl><btnType>1</btnType><DiamondWheelSwitch>1</DiamondWheelSwitch></SelectUIActivities></AllSelectUIActivities>" },
        };

        static Dictionary<string, string> Arguments(string body)
        {
            Dictionary<string, string> arguments = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                {
                    arguments[pair.Substring(0, eq)] = pair.Substring(eq + 1);
                }
            }
            return arguments;
        }

        // The goods entry of item.xml.243 with this goodindex, or null.
        static XElement Goods(string goodIndex)
        {
            string path = Path.Combine(UnityEngine.Application.streamingAssetsPath, "item.xml.243");
            foreach (XElement item in XDocument.Load(path).Descendants("Item"))
            {
                if ((string)item.Attribute("goodindex") == goodIndex)
                {
                    return item;
                }
            }
            return null;
        }

        [Cgi("/MobilePay_BuyItemByDiamond", UnityToTSDK.ExchangeItem, TSDKToUnity.RspExchangeItem)]
        [Cgi("/MobilePay_BuyItemByBean", UnityToTSDK.ExchangeItem, TSDKToUnity.RspExchangeItem)]
        static string BuyItem(string url, string body)
        {
            Dictionary<string, string> arguments = Arguments(body);
            string goodIndex;
            arguments.TryGetValue("goodsindex", out goodIndex);
            int count = arguments.ContainsKey("buycount") ? int.Parse(arguments["buycount"]) : 1;
            bool byBean = url.Contains("ByBean");
            long price;
            long number;
            int itemId;
            if (body.Contains("precisemarketing=1"))
            {
                // The broke-shop offer (customize config 2, the offer the client shows): beans for
                // the diamonds it names.
                XElement offer = null;
                foreach (XElement item in XDocument.Parse(CustomizeConfigs[2]).Descendants("item"))
                {
                    if ((string)item.Attribute("strProductID") == goodIndex)
                    {
                        offer = item;
                    }
                }
                if (offer == null)
                {
                    return "{\"ret\":200,\"msg\":\"no such goods\"}";
                }
                price = (long)offer.Attribute("nPrice");
                number = (long)offer.Attribute("nProductNum");
                itemId = BeanItem;
            }
            else
            {
                XElement goods = Goods(goodIndex);
                if (goods == null)
                {
                    return "{\"ret\":1001,\"msg\":\"no such goods\"}";
                }
                price = long.Parse((string)goods.Attribute("price")) * count;
                number = long.Parse((string)goods.Attribute("number")) * count;
                itemId = int.Parse((string)goods.Attribute("mapItemId"));
            }
            if ((byBean ? Self.Beans : Self.Diamonds) < price)
            {
                return "{\"ret\":1004,\"msg\":\"balance short\"}";
            }
            if (byBean)
            {
                Self.Beans -= price;
            }
            else
            {
                Self.Diamonds -= price;
            }
            if (itemId == BeanItem)
            {
                Self.Beans += number;
            }
            else
            {
                int held;
                Self.Items.TryGetValue(itemId, out held);
                Self.Items[itemId] = held + (int)number;
            }
            return "{\"ret\":0,\"leftbean\":" + Self.Beans + ",\"leftdiamond\":" + Self.Diamonds + "}";
        }

        [On(UnityToTSDK.ReqGetItemInfo)]
        static void ItemInfo(U2TMsgRequestItemInfo message)
        {
            T2UMsgResponseItemInfos infos = new T2UMsgResponseItemInfos();
            infos.uin = message.uin;
            infos.serverTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            infos.infos = new T2UMsgResponseItemInfo[256];
            foreach (KeyValuePair<int, int> held in Self.Items)
            {
                T2UMsgResponseItemInfo info = new T2UMsgResponseItemInfo();
                info.iD = held.Key;
                info.count = held.Value;
                infos.infos[infos.count++] = info;
            }
            Send(TSDKToUnity.RspGetItemInfo, infos);
        }

        // iCmd CmdSetSkin stores the skin; OperationGet answers it (16006 when none was set).
        [On(UnityToTSDK.ReqManipulatePlayerConfig)]
        static void PlayerConfig(U2TManipulatePlayerConfig message)
        {
            if (message.iCmd == Cmd_Player.CmdSetSkin)
            {
                Self.Skin = Encoding.UTF8.GetString(message.szData, 0, message.nDataLen);
                return;
            }
            T2UManipulatePlayerConfig reply = new T2UManipulatePlayerConfig();
            reply.szTransparent = new byte[256];
            reply.iCmd = message.iCmd;
            reply.iDataType = message.iDataType;
            reply.iResult = Self.Skin.Length == 0 ? 16006 : 0;
            reply.szData = Bytes(Self.Skin, 1024);
            reply.nDataLen = (short)Encoding.UTF8.GetByteCount(Self.Skin);
            Send(TSDKToUnity.RspManipulatePlayerConfig, reply);
        }

        // Config 2 (the broke shop) has its own reply id; the others come as OnNotifyCustomizeConfig.
        [On(UnityToTSDK.ReqCustomizeConfig)]
        static void CustomizeConfig(U2TMsgCustomizeConfig message)
        {
            T2UCustomizeConfig reply = new T2UCustomizeConfig();
            reply.customizeConfigContents = new T2UCustomizeConfigContent[10];
            bool brokeShop = false;
            for (int i = 0; i < message.iConfigNum && i < 10; i++)
            {
                int id = message.iConfigIDs[i];
                string text;
                CustomizeConfigs.TryGetValue(id, out text);
                T2UCustomizeConfigContent content = new T2UCustomizeConfigContent();
                content.iID = id;
                content.configContent = Bytes(text, 16384);
                content.configLen = Encoding.UTF8.GetByteCount(text ?? string.Empty);
                reply.customizeConfigContents[reply.configNum++] = content;
                // the broke shop asks for its config (2) first
                brokeShop |= i == 0 && id == 2;
            }
            for (int i = reply.configNum; i < 10; i++)
            {
                reply.customizeConfigContents[i].configContent = new byte[16384];
            }
            Send(brokeShop ? TSDKToUnity.OnNotifyBrokeShopConfig : TSDKToUnity.OnNotifyCustomizeConfig, reply);
        }

        // The days in a row, to today, the player signed in on.
        static int LoginDaysInARow()
        {
            int days = 0;
            while (Self.LoginDays.Contains(DateTime.Today.AddDays(-days)))
            {
                days++;
            }
            return days;
        }

        [On(UnityToTSDK.ReqLuckyWheelStatus)]
        static void LuckyWheelStatus(U2TMsgCommon message)
        {
            T2UMsgLuckyWheelStatus status = new T2UMsgLuckyWheelStatus();
            status.iSucLoginDay = LoginDaysInARow();
            status.iTodayCount = WheelSpinsToday;
            status.iConfigID = WheelFreeSpins > 0 ? FreeWheelConfigId : WheelConfigId;
            status.iFreeCount = WheelFreeSpins;
            Send(TSDKToUnity.OnNotifyLuckyWheelStatus, status);
        }

        // A spin: the day's free one, else it costs the wheel config's DiamondPrice (refused with
        // 1004 when short); the server picks the reward among the config's items and credits it.
        // The free spin also gives the login reward (config 100) of the days in a row signed in
        // on, the last day's from then on.
        [On(UnityToTSDK.ReqLLuckyWheelResult)]
        static void LuckyWheelSpin(U2TMsgLuckyWheelResult message)
        {
            T2UMsgLuckyWheelResult result = new T2UMsgLuckyWheelResult();
            result.iLoginRewardIndex = -1;
            XDocument config = XDocument.Parse(CustomizeConfigs[WheelFreeSpins > 0 ? FreeWheelConfigId : WheelConfigId]);
            int price = (int)config.Root.Element("DiamondPrice");
            if (Self.Diamonds < price)
            {
                result.iRet = 1004;
                Send(TSDKToUnity.OnNotifyLuckyWheelResult, result);
                return;
            }
            Self.Diamonds -= price;
            if (WheelFreeSpins > 0)
            {
                XElement[] days = new List<XElement>(XDocument.Parse(CustomizeConfigs[100]).Descendants("item")).ToArray();
                result.iLoginRewardIndex = Math.Min(LoginDaysInARow(), days.Length) - 1;
                Credit((int)days[result.iLoginRewardIndex].Attribute("strItemID"), (int)days[result.iLoginRewardIndex].Attribute("nItemNum"));
            }
            wheelSpins[WheelDay()] = WheelSpinsToday + 1;
            XElement[] items = new List<XElement>(config.Descendants("item")).ToArray();
            result.iLuckyRewardIndex = wheel.Next(items.Length);
            XElement item = items[result.iLuckyRewardIndex];
            Credit((int)item.Attribute("strItemID"), (int)item.Attribute("nItemNum"));
            WheelWins.Insert(0, new[] { Self.Nick, (string)item.Attribute("strItemNameOnWheel") });
            Send(TSDKToUnity.OnNotifyLuckyWheelResult, result);
        }

        // The player's QQ membership, which the lucky wheel's privilege panel shows: none.
        [On(UnityToTSDK.QQVipQuery)]
        static void QQVip(U2TMsgCommon message)
        {
            Send(TSDKToUnity.QQVipReply, new T2UMsgQQVipStatus());
        }

        // Missions of StreamingAssets/MissionSysConfig.xml.243 (type 1, the daily ones), by id:
        // missions 1, 2 and 3 count the hands the player played today, the hands won and the shares.
        static XElement[] DailyMissions()
        {
            string path = Path.Combine(UnityEngine.Application.streamingAssetsPath, "MissionSysConfig.xml.243");
            return new List<XElement>(XDocument.Load(path).Descendants("MissionInfo")).FindAll(m => (string)m.Attribute("missionType") == "1").ToArray();
        }

        // A hand settled (Settle, SettleSf): one more played, and won when the player's side won,
        // in all and today.
        static void Counted(Player player, bool won)
        {
            player.GameCount++;
            player.Today.Games++;
            if (won)
            {
                player.Wins++;
                player.Today.Wins++;
            }
        }

        // 2 in progress, 3 finished and awaiting its award, 6 ended (the award taken); from today's
        // counts.
        static int MissionStatus(XElement mission, out int progress)
        {
            int id = (int)mission.Attribute("missionID");
            int count = (int)mission.Attribute("count");
            progress = Math.Min(id == 1 ? Self.Today.Games : id == 2 ? Self.Today.Wins : id == 3 ? Self.Today.Shares : 0, count);
            return Self.Today.MissionsAwarded.Contains(id) ? 6 : progress >= count ? 3 : 2;
        }

        static T2UMissionInfo MissionInfo(XElement mission)
        {
            int progress;
            T2UMissionInfo info = new T2UMissionInfo();
            info.missionType = (int)mission.Attribute("missionType");
            info.missionID = (int)mission.Attribute("missionID");
            info.missionStat = MissionStatus(mission, out progress) == 6 ? 6 : 1;
            info.descInfo = new byte[256];
            info.rewardInfo = new byte[256];
            return info;
        }

        [On(UnityToTSDK.ReqAllMissions)]
        static void AllMissions(U2TMsgCommon message)
        {
            T2UMissions all = new T2UMissions();
            all.transparent = new byte[256];
            all.uin = Self.Uin;
            all.missionInfo = new T2UMissionInfo[60];
            XElement[] missions = DailyMissions();
            for (int i = 0; i < 60; i++)
            {
                all.missionInfo[i] = i < missions.Length ? MissionInfo(missions[i]) : new T2UMissionInfo { descInfo = new byte[256], rewardInfo = new byte[256] };
            }
            all.missionNum = missions.Length;
            Send(TSDKToUnity.OnNotifyAllMissions, all);
        }

        // The client registers for completed-mission pushes; nothing is pushed on its own.
        [On(UnityToTSDK.RegisterMissionStatus)]
        static void RegisterMissionStatus(U2TMsgCommon message)
        {
        }

        // The status of a daily mission for the status query (Server.Tutorial.cs answers it), with
        // its progress in countValue[0]; 0 for an id that is none of them.
        static short DailyMissionStatus(int id, long[] countValue)
        {
            XElement mission = Array.Find(DailyMissions(), m => (int)m.Attribute("missionID") == id);
            if (mission == null)
            {
                return 0;
            }
            int progress;
            short status = (short)MissionStatus(mission, out progress);
            countValue[0] = progress;
            return status;
        }

        // The award of a finished mission: its reward credited (reType 1 beans, else diamonds).
        [On(UnityToTSDK.ReqMissionAward)]
        static void MissionAward(U2TMsgRequestMissionAward message)
        {
            T2UMissionAward award = new T2UMissionAward();
            award.transparent = new byte[256];
            award.resultInfo = new byte[256];
            award.uin = Self.Uin;
            award.resultID = 1;
            award.missionInfo = new T2UMissionInfo { descInfo = new byte[256], rewardInfo = new byte[256] };
            XElement mission = Array.Find(DailyMissions(), m => (int)m.Attribute("missionID") == message.missionID);
            int progress;
            if (mission != null && MissionStatus(mission, out progress) == 3)
            {
                XElement reward = mission.Element("reward");
                if ((int)reward.Attribute("reType") == 1)
                {
                    Self.Beans += (int)reward.Attribute("value");
                }
                else
                {
                    Self.Diamonds += (int)reward.Attribute("value");
                    // the diamonds changed (2): the client asks for them again
                    T2UMsgMessageChange change = new T2UMsgMessageChange();
                    change.messageType = 2;
                    Send(TSDKToUnity.RspMessageChange, change);
                }
                Self.Today.MissionsAwarded.Add(message.missionID);
                award.resultID = 0;
                award.missionInfo = MissionInfo(mission);
            }
            // The mission id goes back little-endian in the transparent bytes.
            BitConverter.GetBytes(message.missionID).CopyTo(award.transparent, 0);
            award.transparentLen = 4;
            Send(TSDKToUnity.OnNotifyMissionAward, award);
        }
    }
}
