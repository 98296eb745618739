/*
 * On Start, picks the xuanchang or feedback switch from IOSPrivateConfig by Place; ShouldDisplay
 * and ShowService then read its Enabled flag and Url, so they need Start first.
 */
using UnityEngine;public class Service : MonoBehaviour {
    public enum ServicePlace {
        xuanchang,
        feedback,
    }
    public ServicePlace Place;

    private ServiceSwitch switchConfig;
    private void Start()
    {
        var config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        // Any other Place value falls to the feedback switch.
        if (Place == ServicePlace.xuanchang)
        {
            switchConfig = config.XuanchangService;
        }
        else {
            switchConfig = config.FeedbackService;
        }
    }
    public bool ShouldDisplay() {
        return switchConfig.Enabled;
    }

    public void ShowService()
    {
        var common = Apollo.IApollo.Instance.GetService(8) as Apollo.IApolloCommonService;
        common.OpenUrl(switchConfig.Url);
    }
}
