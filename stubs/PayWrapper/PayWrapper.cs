// Stand-in for the payment SDK wrapper (billing, vendor code, not available). Nothing is ever
// bought: GetDiamond answers unpaid (the success callback is not called). GetMpInfo reports the
// rate of diamonds to money that the shop's diamond packs give (item.xml.243), and no offers.
using System;
using Apollo;
using UnityEngine;

public class PayWrapper
{
    private static readonly PayWrapper instance = new PayWrapper();
    public static PayWrapper Instance
    {
        get { return instance; }
    }

    public void GetDiamond(string number, Action onSuccess)
    {
        Debug.Log("Pay stand-in: buying " + number + " diamonds ends unpaid");
    }

    public void GetMpInfo(Action<ApolloBufferBase> onResult)
    {
        ApolloPayResponseInfo info = new ApolloPayResponseInfo();
        info.mpStatus = ApolloPayMpStatus.Fail;
        info.rstMsg = string.Empty;
        foreach (GoodsItem pack in GameManager.GetConfigManager().GetConfig<StoreConfig>().Config.GetActiveItemSet("diamond"))
        {
            info.mpStatus = ApolloPayMpStatus.Success;
            info.rstMsg = "{\"rate\":" + int.Parse(pack.Number) / int.Parse(pack.Price) + ",\"mp_info\":{}}";
        }
        if (onResult != null)
        {
            onResult(info);
        }
    }
}
