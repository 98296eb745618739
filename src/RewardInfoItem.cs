/*
 * Shows one cumulative invite reward tier in the reward info panel: the invite count needed and up
 * to MaxItemCount reward icons with amounts. Awake binds the count label, the received mark and
 * each reward slot by child path. Init fills them from a tier and hides slots without a reward or
 * config. UpdateReceivedState shows the received mark once the invite count reaches the tier.
 */
using UnityEngine;

public class RewardInfoItem : MonoBehaviour
{
    private const int MaxItemCount = 3;

    private UILabel _countText;

    private readonly UITexture[] _itemIcon = new UITexture[MaxItemCount];

    private readonly UILabel[] _itemCount = new UILabel[MaxItemCount];

    private GameObject _receiveIcon;

    /// <summary>
    /// The tier's required invite count, compared in UpdateReceivedState.
    /// </summary>
    private int _count;

    private void Awake()
    {
        _countText = transform.Find("Count").GetComponent<UILabel>();
        _receiveIcon = transform.Find("receiveIcon").gameObject;
        _receiveIcon.SetActive(false);

        for (int i = 0; i < MaxItemCount; i++)
        {
            // Slot i reads the children numbered i + 1.
            _itemIcon[i] = transform.Find(string.Format("Itme{0}/Texture", i + 1)).GetComponent<UITexture>();
            _itemCount[i] = transform.Find(string.Format("Itme{0}/num", i + 1)).GetComponent<UILabel>();
        }
    }

    public void Init(RenviNor.TCallReward itemInfo)
    {
        _count = itemInfo.iCallNum;

        _countText.text = string.Format("{0}次", _count);

        //初始化奖励
        int i;
        var allAvailableItems = MyBag.Data.AllAvailableItems();
        // Stops at the tier's reward count or MaxItemCount, whichever comes first; rewards past
        // the third are not shown.
        for (i = 0; i < itemInfo.iRewardNum && i < MaxItemCount; i++)
        {
            //本次奖励
            var rewardItem = itemInfo.astReward[i];
            _itemCount[i].text = string.Format("x{0}", rewardItem.iNumber);

            var itemConfig = !allAvailableItems.ContainsKey(rewardItem.iID) ? null : allAvailableItems[rewardItem.iID];
            if (itemConfig != null)
            {
                //显示图片
                ImageProvider.Instance.SetLoadItemImage(_itemIcon[i], itemConfig.FileName, itemConfig._url);
                _itemCount[i].gameObject.SetActive(true);
                _itemIcon[i].gameObject.SetActive(true);
            }
            else
            {
                // A reward with no config has its whole slot hidden, though its count text was
                // already set.
                _itemCount[i].gameObject.SetActive(false);
                _itemIcon[i].gameObject.SetActive(false);
            }
        }
        //隐藏多余的ui
        for (var j = i; j < MaxItemCount; j++)
        {
            // i ends at the first unused slot, e.g. two rewards leave the third slot hidden.
            _itemCount[j].gameObject.SetActive(false);
            _itemIcon[j].gameObject.SetActive(false);
        }
    }

    public void UpdateReceivedState(int count)
    {
        // The mark shows once the count reaches the tier, e.g. 5 invites against a 5-invite tier.
        var isReceived = count >= _count;
        _receiveIcon.SetActive(isReceived);
    }
}
