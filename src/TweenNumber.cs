/*
 * Animates a UILabel through card values with iTween: fromToValue starts a value tween, and each
 * update renders the current value through Helper.NumberToCard.
 */
using UnityEngine;
using LitJson;
using System.Linq;

public class TweenNumber : MonoBehaviour
{
    UILabel targetLabel;

    public TweenNumber() { }

    void Awake()
    {
        targetLabel = base.GetComponent<UILabel>();
    }

    public void fromToValue(int from, int to, float time)
    {
        //记牌器调牌反转
        if(from>to) {
            to += 13;
        }

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", from,
            "to", to,
            "time", time,
            "onupdate", "OnUpdateLabel"
        ));
    }

    /// <summary>
    /// iTween calls this by name through the onupdate key; the float is truncated to int.
    /// </summary>
    void OnUpdateLabel(float f)
    {
        if (targetLabel)
        {
            targetLabel.text = Helper.NumberToCard((int)f);
        }
    }
}
