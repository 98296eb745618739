// Part of the stand-in for the native SDK and the game server (not the real ones): the lobby's
// offers, answered as CGIs by command (cmd 1 query, 2 claim): the first charge, the savings card
// and the mascot; and the login notices the notice service hands out. Nothing is ever charged here (the billing stand-in answers unpaid), so a reward
// becomes claimable only when the state says it was charged.
using System;
using System.Collections.Generic;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        // The login notices (scene "2", the lobby), running till 2100: a text one with no link, one
        // with a goto link, and a picture one.
        static readonly bool loginNotice = AddLoginNotice();

        static bool AddLoginNotice()
        {
            Apollo.ApolloNoticeData notice = new Apollo.ApolloNoticeData();
            notice.MsgType = Apollo.APOLLO_NOTICETYPE.APO_NOTICETYPE_ALERT;
            notice.MsgScene = "2";
            notice.ContentType = Apollo.APOLLO_NOTICE_CONTENTTYPE.APO_CONTENTTYPE_TEXT;
            notice.StartTime = "0";
            notice.EndTime = "4102444800";
            notice.MsgTitle = "Notice";
            notice.MsgContent = "Welcome back: the lucky wheel has a free spin every day.";
            notice.MsgUrl = string.Empty;
            Apollo.ApolloNoticeService.Notices.Add(notice);
            // and one whose link opens the recall of lapsed friends (scene type 9)
            Apollo.ApolloNoticeData recall = new Apollo.ApolloNoticeData();
            recall.MsgType = notice.MsgType;
            recall.MsgScene = notice.MsgScene;
            recall.ContentType = notice.ContentType;
            recall.StartTime = notice.StartTime;
            recall.EndTime = notice.EndTime;
            recall.MsgTitle = "Recall";
            recall.MsgContent = "Call your friends back and take a reward for each.";
            recall.MsgUrl = "link=http://notice.example/goto/scenetype=9&detailtype=0";
            Apollo.ApolloNoticeService.Notices.Add(recall);
            // and a picture one
            Apollo.ApolloNoticeData picture = new Apollo.ApolloNoticeData();
            picture.MsgType = notice.MsgType;
            picture.MsgScene = notice.MsgScene;
            picture.ContentType = Apollo.APOLLO_NOTICE_CONTENTTYPE.APO_CONTENTTYPE_IMAGE;
            picture.StartTime = notice.StartTime;
            picture.EndTime = notice.EndTime;
            picture.MsgTitle = "New rooms";
            picture.MsgUrl = string.Empty;
            picture.PicDataList.Add(new Apollo.ApolloNoticePicData { PicPath = "http://cdn.localhost/notice.png" });
            Apollo.ApolloNoticeService.Notices.Add(picture);
            return true;
        }

        public partial class Player
        {
            // First charge: 1 charge first, 2 charged (the reward claimable), 3 over (taken).
            public int FirstChargeStatus = 1;
            // Savings card: 1 charge first, 2 the reward claimable, 3 taken, 4 over.
            public int SavingsCardStatus = 1;
        }

        // The first charge's rewards: item id of item.xml.243, count.
        static readonly int[,] FirstChargeGoods = { { BeanItem, 5000 }, { 3, 1 } };
        const int SavingsCardReward = 1000;

        static void Credit(int itemId, int count)
        {
            if (itemId == BeanItem)
            {
                Self.Beans += count;
            }
            else if (itemId == DiamondItem)
            {
                Self.Diamonds += count;
            }
            else
            {
                int held;
                Self.Items.TryGetValue(itemId, out held);
                Self.Items[itemId] = held + count;
            }
        }

        [Cgi("/HLSJ_FirstBuyDiamond", UnityToTSDK.GetFirstCharge, TSDKToUnity.RspFirstCharge)]
        static string FirstCharge(string url, string body)
        {
            int result = 0;
            if (Arguments(body)["cmd"] == "2")
            {
                result = Self.FirstChargeStatus == 2 ? 0 : 1;
                if (result == 0)
                {
                    for (int i = 0; i < FirstChargeGoods.GetLength(0); i++)
                    {
                        Credit(FirstChargeGoods[i, 0], FirstChargeGoods[i, 1]);
                    }
                    Self.FirstChargeStatus = 3;
                }
            }
            List<string> goods = new List<string>();
            for (int i = 0; i < FirstChargeGoods.GetLength(0); i++)
            {
                goods.Add("{\"ID\":" + FirstChargeGoods[i, 0] + ",\"Count\":" + FirstChargeGoods[i, 1] + "}");
            }
            return "{\"result\":" + result + ",\"Status\":" + Self.FirstChargeStatus + ",\"MoneyNum\":6,\"BackgroundUrl\":\"\",\"IconUrl\":\"\",\"Goods\":[" + string.Join(",", goods) + "]}";
        }

        [Cgi("/HLSJ_BuyDiamondActivity", UnityToTSDK.GetWealthManagementCard, TSDKToUnity.RspWealthManagementCard)]
        [Cgi("/HLSJ_BuyDiamondActivity", UnityToTSDK.GetFirstCharge, TSDKToUnity.RspFirstCharge)]
        static string SavingsCard(string url, string body)
        {
            int result = 0;
            if (Arguments(body)["cmd"] == "2")
            {
                result = Self.SavingsCardStatus == 2 ? 0 : 1;
                if (result == 0)
                {
                    Credit(BeanItem, SavingsCardReward);
                    Self.SavingsCardStatus = 3;
                }
            }
            return "{\"result\":" + result + ",\"Status\":" + Self.SavingsCardStatus + ",\"RewardNum\":" + SavingsCardReward + ",\"MoneyNum\":30,\"RewardID\":" + BeanItem + ",\"BackgroundUrl\":\"\",\"IconUrl\":\"\"}";
        }

        // The mascot's period: running from yesterday to tomorrow, popped up at the first login of
        // the day; its lobby icon (ActivitiesUI) shows only once the savings card is taken or over.
        [Cgi("/HLSJ_GodOfWealthActivity", UnityToTSDK.Activity_Mammon, TSDKToUnity.RspActivity_Mammon)]
        static string Mascot(string url, string body)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return "{\"Status\":0,\"result\":0,\"AcceptRewardStatus\":0,\"ServiceTime\":" + now + ",\"BeginTime\":" + (now - 86400) + ",\"EndTime\":" + (now + 86400)
                + ",\"ParticipantsNum\":1,\"PlayerCheckInNum\":0,\"BackGroundUrl\":\"\",\"GiftUrl\":\"\",\"MascotUrl\":\"\",\"ShowMascot\":" + (Self.SavingsCardStatus >= 3 ? 1 : 0) + ",\"FirstLoginPopUp\":1,\"ShowActivity\":0,\"PeriodNum\":1"
                + ",\"Marquee\":\"\",\"RewardInfo\":[{\"ItemID\":40000001,\"ItemCnt\":100000}],\"HistoryInfo\":[]}";
        }
    }
}
