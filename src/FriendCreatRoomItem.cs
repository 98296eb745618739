/*
 * Drives one selectable tab in an option list. ItemInit stores the tab's index and click callback
 * and sets the plain or selected sprite, OnClick marks the tab selected and reports its index, and
 * StateChange lets the owner resync each tab against the chosen index.
 */
using System;
using UnityEngine;

public class FriendCreatRoomItem : MonoBehaviour
{
    public GameObject spr_BG;
    public GameObject lab_text;
    private Action<int> _onClick;
    private int selfIndex;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void ItemInit(int index, String text, bool isSelect, Action<int> onClick)
    {
        selfIndex = index;
        lab_text.GetComponent<UILabel>().text = text;
        spr_BG.GetComponent<UISprite>().spriteName = !isSelect ? "tab1" : "tab_selected";
        _onClick = onClick;
    }

    public void OnClick()
    {
        spr_BG.GetComponent<UISprite>().spriteName = "tab_selected";
        if (_onClick != null)
        {
            Logger.Log("selfIndex:" + selfIndex);
            _onClick(selfIndex);
        }
    }
    public void StateChange(int selectIndex)
    {
        spr_BG.GetComponent<UISprite>().spriteName = selfIndex != selectIndex ? "tab1" : "tab_selected";
        // Also sets the button's normal sprite, so its idle state shows the same sprite as the one
        // just set.
        spr_BG.GetComponent<UIButton>().normalSprite = selfIndex != selectIndex ? "tab1" : "tab_selected";
    }

}
