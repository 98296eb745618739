/*
 * Shows a network status widget that polls LocalStorage every frame and refreshes a network icon,
 * a network-type label and a delay readout in milliseconds. Awake finds the three child widgets
 * and wires the root Background button's click to Hide. Update redraws only when the delay, APN or
 * signal strength differs from its cached value. The delay block picks bars from latency, and the
 * APN block picks the icon family and bars from signal strength. Show toggles visibility.
 */
using UnityEngine;
using System.Text;

public class NetworkTime : MonoBehaviour {
    private UISprite networkSprite;
    private UILabel nameLabel;
    private UILabel timeLabel;

    /// <summary>
    /// Starting at -1 makes the first Update redraw the APN part unless the stored values are also
    /// -1.
    /// </summary>
    private int lastApnState = -1;
    private int lastNetworkStrength = -1;
    private ulong lastnetworkDelayTime = 1;

    /// <summary>
    /// Icon family prefix with a bar count appended, e.g. "wifi" plus 3 gives "wifi3"; the APN
    /// block sets it and the delay block reuses it.
    /// </summary>
    private string networkSpriteName = "wifi";

    void Awake() {
        networkSprite = transform.FindChild("network").GetComponent<UISprite>();
        nameLabel = transform.FindChild("name").GetComponent<UILabel>();
        timeLabel = transform.FindChild("time").GetComponent<UILabel>();
        transform.root.FindChild("Background").GetComponent<UIButton>().onClick.Add(new EventDelegate(Hide));
    }

    private void Update() {
        if (lastnetworkDelayTime != LocalStorage.networkDelayTime) {
            StringBuilder builder = new StringBuilder();
            builder.Append(LocalStorage.networkDelayTime);
            builder.Append("ms");
            timeLabel.text = builder.ToString();
            lastnetworkDelayTime = LocalStorage.networkDelayTime;
            // Bars come from the delay: 150 ms gives 3, and anything above 500 ms keeps the
            // default 1.
            int num = 1;
            if (lastnetworkDelayTime <= 100) {
                num = 4;
            }
            else if (lastnetworkDelayTime <= 200) {
                num = 3;
            }
            else if (lastnetworkDelayTime <= 350) {
                num = 2;
            }
            else if (lastnetworkDelayTime <= 500) {
                num = 1;
            }
            builder = new StringBuilder();
            builder.Append(this.networkSpriteName);
            builder.Append(num);
            networkSprite.spriteName = builder.ToString();
            nameLabel.text = (networkSpriteName == "wifi") ? "WIFI网络" : "移动网络";
        }

        // This runs after the delay block, so when both change in one frame its sprite and label
        // win.
        if (lastApnState != LocalStorage.CurrentApn || lastNetworkStrength != LocalStorage.networkStrength) {
            string networkName = "null";
            switch (LocalStorage.CurrentApn) {
                case 0:
                    networkName = "无信号";
                    timeLabel.text = string.Empty;
                    break;
                case 1:
                    networkSpriteName = "wifi";
                    networkName = "WIFI网络";
                    break;
                default:
                    networkSpriteName = "mobileNetwork";
                    networkName = "移动网络";
                    break;
            }
            // No signal always uses bar 0 whatever the strength.
            if (LocalStorage.CurrentApn == 0) {
                networkSprite.spriteName = networkSpriteName + 0;
            }
            else {
                networkSprite.spriteName = networkSpriteName + LocalStorage.networkStrength;
            }
            nameLabel.text = networkName;
            lastApnState = LocalStorage.CurrentApn;
            lastNetworkStrength = LocalStorage.networkStrength;
        }
    }

    public void Show() {
        // Toggles rather than forcing the widget on, so a second call hides it.
        this.gameObject.SetActive(!gameObject.activeInHierarchy);
    }

    void Hide() {
        if (gameObject.activeInHierarchy) {
            gameObject.SetActive(false);
        }
    }
}
