// Part of the stand-in for the native SDK and the game server (not the real ones): gifts at the
// table (228). The gift's level for the table's scene (StreamingAssets/item.xml.243) sets its price
// in beans, refused when the beans are short, and the receiver's charm; the table is told (229).
using System.IO;
using System.Xml.Linq;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        // The gift's level for a scene: the one whose scene list holds it, else the default level.
        static XElement GiftLevel(int itemId, uint sceneId)
        {
            string path = Path.Combine(UnityEngine.Application.streamingAssetsPath, "item.xml.243");
            foreach (XElement item in XDocument.Load(path).Descendants("item"))
            {
                if ((int)item.Attribute("id") != itemId)
                {
                    continue;
                }
                XElement chosen = null;
                foreach (XElement level in item.Descendants("level"))
                {
                    if (System.Array.IndexOf(((string)level.Attribute("sceneidlist")).Split(','), sceneId.ToString()) >= 0)
                    {
                        return level;
                    }
                    if ((string)level.Attribute("id") == (string)item.Attribute("defaultlevel"))
                    {
                        chosen = level;
                    }
                }
                return chosen;
            }
            return null;
        }

        [On(UnityToTSDK.ReqGiveGiftOnTable)]
        static void GiftOnTable(U2TMsgRequestGiveGiftOnTable message)
        {
            T2UMsgResponseGiveGiftOnTable reply = new T2UMsgResponseGiveGiftOnTable();
            XElement level = table == null ? null : GiftLevel(message.itemId, table.SceneId);
            long price = level == null ? 0 : (long)level.Attribute("price");
            reply.result = level == null ? 1 : Self.Beans < price ? 12917 : 0;
            Send(TSDKToUnity.OnGiveGiftOnTable, reply);
            if (reply.result != 0)
            {
                return;
            }
            Self.Beans -= price;
            T2UMsgNotifyGiveGiftOnTable gift = new T2UMsgNotifyGiveGiftOnTable();
            gift.sourceUin = Self.Uin;
            gift.targetUin = message.targetUin;
            gift.itemId = message.itemId;
            gift.targetCharmDelta = (int)level.Attribute("charm");
            Send(TSDKToUnity.OnNotifyGiveGiftOnTable, gift);
        }
    }
}
