/*
 * Shows or hides its own GameObject from the share-activity status in LocalStorage when it starts,
 * and fills the tip label from the stored tip text when shown.
 */
using UnityEngine;

public class ShareActivityTipController : MonoBehaviour {

    public GameObject lab_ShareTipText;
    // Use this for initialization
    void Start () {
        ItemRefrash();
	}

    public void ItemRefrash()
    {
        Logger.Log("ShareActivityTipController:ItemRefrash:result" + LocalStorage.shareActivityData.result);
        ENUM_SHARE_STATUS result = (ENUM_SHARE_STATUS)LocalStorage.shareActivityData.result;

        bool isShow = false;

        // Only ESS_NOT_SHARE shows the tip; every other listed status, and any value not listed,
        // leaves isShow false.
        switch (result)
        {
            case ENUM_SHARE_STATUS.ESS_ACTIVITY_CLOSE:
                isShow = false;
                break;

            case ENUM_SHARE_STATUS.ESS_ALREADY_SHARE:
                isShow = false;
                break;

            case ENUM_SHARE_STATUS.ESS_NOT_SHARE:
                isShow = true;
                break;

            case ENUM_SHARE_STATUS.ESS_REWARD_SUCC:
                isShow = false;
                break;

        }

        Logger.Log("ShareActivityTipController:ItemRefrash:isShow" + isShow);

        gameObject.SetActive(isShow);

        // The label is written only while visible, so a hidden tip keeps its old text.
        if (isShow)
        {
            lab_ShareTipText.transform.GetComponent<UILabel>().text = LocalStorage.shareActivityData.tipString;
        }

    }


	// Update is called once per frame
	void Update () {
	
	}
}
