// Stand-in for the payment SDK wrapper (billing, vendor code, not available). Nothing is ever
// bought: GetDiamond answers unpaid (the success callback is not called) and GetMpInfo reports no
// offers. Only a test's own call to SetPaidForTest makes GetDiamond answer paid.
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

    private static bool paid;

    // For tests only; nothing in the program calls it.
    public static void SetPaidForTest(bool answerPaid)
    {
        paid = answerPaid;
    }

    public void GetDiamond(string number, Action onSuccess)
    {
        if (!paid)
        {
            Debug.Log("Pay stand-in: buying " + number + " diamonds ends unpaid");
            return;
        }
        Debug.Log("Pay stand-in: buying " + number + " diamonds paid (test)");
        if (onSuccess != null)
        {
            onSuccess();
        }
    }

    public void GetMpInfo(Action<ApolloBufferBase> onResult)
    {
        ApolloPayResponseInfo info = new ApolloPayResponseInfo();
        info.mpStatus = ApolloPayMpStatus.Fail;
        info.rstMsg = string.Empty;
        if (onResult != null)
        {
            onResult(info);
        }
    }
}
