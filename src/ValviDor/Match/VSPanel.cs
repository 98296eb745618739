/*
 * Fills the match VS window with the room players' names and avatars before showing it.
 * InitWindowOnAwake sets the window ID and caches MainGameViewController, and ShowWindow reparents
 * the window, runs Init, then either shows it or hides it at once through UIManager.
 */
using UnityEngine;

namespace ValviDor.Match {
    public class VSPanel : UIBaseWindow {
        private MainGameViewController _mgc;
        private UITexture[] _avatars = new UITexture[4];
        private UILabel[] _playerNames = new UILabel[4];
        
        public VSPanel() {}
        
        public override void InitWindowOnAwake() {
            base.InitWindowOnAwake();
            windowID = WindowID.WindowID_MatchVS;
            _mgc = UIManager.GetInstance().uiroot.transform.GetComponent<MainGameViewController>();
        }

        public override void InitWindowData() {
            windowData.AniType = UIWindowAnimationType.None;
            windowData.ColliderMode = UIWindowColliderMode.None;
        }

        /// <summary>
        /// data[0], when present, is the new parent Transform, and data[1] is the animation flag,
        /// which defaults to true; passing false still fills the slots before hiding.
        /// </summary>
        public override void ShowWindow(object[] data) {
            bool animation = true; // 是否播放动画，默认播

            if (data.Length > 0)    {
                Transform parentTrans = data[0] as Transform;
                transform.SetParent(parentTrans);

                if (data.Length > 1)   {
                    animation = (bool)data[1];
                }
            }
            
            Init(); // 初始化数据
            
            if (animation) {
                base.ShowWindow(data); // 播放逻辑为 Animation 动画
            } else {
                HideWindow();           // 直接隐藏，方便大家管理
            }
        }

        private void Init() {
            for (int i = 0; i < _avatars.Length; i++) {
                // avatar0 and avatar2 are looked up under yellowBg, and avatar1 and avatar3 under
                // blueBg.
                string posOfBg = (i % 2 != 0) ? "blueBg" : "yellowBg";

                _avatars[i] = transform.FindChild(posOfBg + "/avatar" + i).GetComponent<UITexture>();
                _playerNames[i] = _avatars[i].transform.FindChild("name").GetComponent<UILabel>();
            }

            PlayerDataVO[] roomPlayers = PlayerDataMgr.Instance.M_PlayerData;
            if (_mgc == null) {
                _mgc = UIManager.GetInstance().uiroot.transform.GetComponent<MainGameViewController>();
            }
            // If the controller still can't be found, the slots are located but no names or
            // pictures are set.
            if (_mgc == null)  {
                Logger.Log("[VSPanel.Init]: MainGameViewController failed.");
                return;
            }
            for (int i = 0; i < roomPlayers.Length; i++) {
                // Slot 1 copies the name text and texture already shown by MainGameViewController
                // instead of reading its PlayerDataVO.
                if (i == 1)  {
                    _playerNames[i].text = _mgc.nickNames[i].text;
                    _avatars[i].mainTexture = _mgc.avatars[i].mainTexture;
                } else   {
                    _playerNames[i].text = roomPlayers[i].nickString;

                    // Account type 3 gets the guest texture; other accounts get the default
                    // texture when avatarUrl is empty or exactly "/96", and otherwise the image is
                    // loaded from that URL.
                    if (roomPlayers[i].nAccountType != 3) {
                        if (roomPlayers[i].avatarUrl == string.Empty || roomPlayers[i].avatarUrl == "/96") {
                            _avatars[i].mainTexture = _mgc.defaultTexture;
                        } else  {
                            ImageProvider.Instance.SetRemoteImage(_avatars[i], roomPlayers[i].avatarUrl, false, false);
                        }
                    } else {
                        _avatars[i].mainTexture = _mgc.guestTexture;
                    }
                }
            }
        }

        public void HideWindow() {
            UIManager.GetInstance().HideWindow(windowID, null);
        }
    }
}
