/*
 * Drives the choose-a-friend card panel. The caller creates one card per choice with AddItem, lays
 * them out with RefreshItem and starts the countdown with Init. Tapping a card moves a highlight
 * onto it and enables confirm. Confirming, or the countdown reaching zero, sends the chosen card
 * through the game message center.
 */
using UnityEngine;
using System.Collections.Generic;
using ValviDor.MainGame;
using ValviDor.Model;

public class SetFriendPanel : MonoBehaviour
{
    public GameObject cardPrefab;

    private int _selIndex = -1;
    private GameObject _selObj;
    private UILabel _time;
    private UIGrid _cardGrid;
    private GameObject _sureBtn;

    private List<OutCardGameObject> cardOjbList;
    private PlaySceneData _psd;
    private int _setFriendTotalSecond;
    
    private float _deltaTime;

    private void Awake()
    {
        _selObj = transform.Find("select").gameObject;
        _selObj.SetActive(false);

        _time = transform.Find("surebtn/time").GetComponent<UILabel>();

        _cardGrid = transform.Find("Grid").GetComponent<UIGrid>();

        _sureBtn = transform.Find("surebtn").gameObject;
        _sureBtn.GetComponent<UIButton>().isEnabled = false;
        UIEventListener.Get(_sureBtn).onClick = SureBtnClick;
        cardOjbList = new List<OutCardGameObject>();
    }

    public void Init(PlaySceneData psd)
    {
        _psd = psd;
        _setFriendTotalSecond = psd.m_nSetFriendTotalSecond;
        _time.text = _setFriendTotalSecond.ToString();
    }

    public OutCardGameObject AddItem(int index)
    {
        GameObject cardObj = NGUITools.AddChild(_cardGrid.gameObject, cardPrefab);
        OutCardGameObject outCardObj = cardObj.GetComponent<OutCardGameObject>();
        // The index comes back as param[0] on click. It must equal the card's position in
        // m_SetFriendCardList, which SureBtnClick indexes with it.
        UIBtnListener.Get(cardObj).SetClickListener(ItemClick, index);
        cardOjbList.Add(outCardObj);
        return outCardObj;
    }

    public void RefreshItem()
    {
        _cardGrid.Reposition();
    }

    private void ItemClick(GameObject go, object[] param)
    {
        _sureBtn.GetComponent<UIButton>().isEnabled = true;
        _selIndex = (int)param[0];
        _selObj.transform.parent = go.transform;
        _selObj.transform.localScale = Vector3.one;
        _selObj.transform.localPosition = Vector3.zero;
        // The marker is reparented onto the tapped card and drawn five depth steps above it so it
        // shows over the card.
        _selObj.GetComponent<UISprite>().depth = go.GetComponent<UISprite>().depth + 5;

        _selObj.SetActive(true);
    }

    private void SureBtnClick(GameObject go)
    {
        if (_selIndex >= 0 && _selIndex < _psd.m_SetFriendCardList.Length)
        {
            _psd.gameMsgCenter.RequestSetFriend(_psd.m_SetFriendCardList[_selIndex]);
            // Resetting to -1 turns later calls into no-ops until another card is tapped. This
            // stops the every-frame timeout call in Update from sending again, and with no
            // selection it sends nothing.
            _selIndex = -1;
        }        
    }

    private void Update()
    {
        if (_setFriendTotalSecond <= 0)
        {
            SureBtnClick(null);
            return;
        }

        _deltaTime += Time.deltaTime;
        // The remainder is dropped rather than carried over. With 0.4 s frames the sum goes 0.4,
        // 0.8, 1.2 and then resets to 0, so the displayed seconds run slightly slow.
        if (_deltaTime >= 1)
        {
            _deltaTime = 0;
            _setFriendTotalSecond--;
            _time.text = _setFriendTotalSecond.ToString();
        }
    }

    private void CounterTimerCallBack()
    {

    }
}
