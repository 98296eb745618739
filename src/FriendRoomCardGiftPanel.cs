/*
 * Shows a room card gift notice. The awake step finds the tip label, count label, close button and
 * item texture by scene-wide name, and ShowWindow fills them from the gift info passed as the
 * first argument. Reserve bytes can name a store item whose image is loaded into the item texture,
 * after which the bag data is refreshed.
 */
using UnityEngine;
using System.Net;

public class FriendRoomCardGiftPanel : UIBaseWindow
{
    UnityEngine.GameObject btn_queding;
    UnityEngine.GameObject lab_tip;
    UnityEngine.GameObject lab_num;
    UnityEngine.GameObject spr_Item;
    RenviNor.T2UFriendRoomCardInfo _giftInfo;

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();

        windowID = WindowID.WindowID_FriendRoomCardGiftInfo;

   
        // GameObject.Find searches only active objects in the whole scene, so these paths must
        // match uniquely there.
        lab_tip = UnityEngine.GameObject.Find("Lab_tip");
        lab_num = UnityEngine.GameObject.Find("Spr_RoomCard/Lab_CardNum");

 
        // _btnClose comes from UIBaseWindow, and the confirm button is assigned to it.
        _btnClose = UnityEngine.GameObject.Find("GamePanel/Btn_queding");
        spr_Item = UnityEngine.GameObject.Find("GamePanel/Spr_RoomCard");
     
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.TwScale; 
    }

    public override void ShowWindow(object[] data)
    {
        base.ShowWindow(data);
        if (data.Length > 0)
        {
            _giftInfo = (RenviNor.T2UFriendRoomCardInfo)data[0];

            lab_tip.GetComponent<UILabel>().text = TSDKWrapper.GetString(_giftInfo.szMsg);
            lab_num.GetComponent<UILabel>().text ="X"+ _giftInfo.nTicketNum;

            // Byte 0 of szReserve is a type flag. A value of 0 returns early, leaving the default
            // texture and skipping the bag refresh.
            int t_type = _giftInfo.szReserve[0];
            int t_itemid = 0;

            if (t_type == 0)
            {
                return;
            }
            // Bytes 1 to 4 hold the item ID in network byte order, and NetworkToHostOrder converts
            // it. An ID of 0 also returns early.
            int num = System.BitConverter.ToInt32(_giftInfo.szReserve, 1);
            t_itemid = System.Net.IPAddress.NetworkToHostOrder(num);
            if (t_itemid == 0)
            {
                return;
            }

            CfgAvailableItem[] items = GameManager.GetConfigManager().GetConfig<StoreConfig>().AvailableItems;
            CfgAvailableItem giftItemConfig = null;
            // The scan has no break, so if several entries share the ID the last one wins. No
            // match leaves the texture unchanged but still refreshes the bag.
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].ID == t_itemid)
                {
                    giftItemConfig = items[i];
                }
            }

            if (giftItemConfig != null)
            {
                UITexture ti = spr_Item.GetComponent<UITexture>();
                ImageProvider.Instance.SetLoadItemImage(ti, giftItemConfig.FileName, giftItemConfig._url);
            }
            

            MyBag.Data.Refresh(null, null);

          
           

        }
    }

}
