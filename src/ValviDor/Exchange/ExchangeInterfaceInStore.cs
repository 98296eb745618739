/*
 * Store panel that lists the exchange entries. RebuildEntriesList removes the old item objects,
 * shows the loading layer, and refreshes MyBag. When the refresh completes, it creates one
 * ExchangeItemInStore per StoreConfig entry, paired with the player's held item, and sizes the
 * background rows to fit. The buttons open popups under the UI root; the personal-info button
 * first fetches registration info through Adapter. The hidden public fields must be assigned by
 * whoever creates the panel before Initialize is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ValviDor.Exchange
{
    public class ExchangeInterfaceInStore : MonoBehaviour
    {
        private const string LOG_PREFIX = "Exchange Interface: ";

        [HideInInspector]
        public GameObject storeGoodsGrid;
        [HideInInspector]
        public GameObject storeLineGrid;
        [HideInInspector]
        public GameObject storeLine;
        [HideInInspector]
        public GameObject loadingGameObject;

        [HideInInspector]
        public List<GameObject> lineList;
        [HideInInspector]
        public Action OnInitializeFinish;

        private GameObject itemPrefab;

        /// <summary>
        /// The notice popup is tracked per uin. Touch runs after opening it, so it opens
        /// automatically only once for each uin.
        /// </summary>
        public void Initialize()
        {
            RebuildEntriesList();

            // Open Notice Popup if neccessary.
            if (ExchangeNoticePopup.ShowOnFirstLaunch.Is(LocalStorage.Uin))
            {
                Notice_OnClick();
                ExchangeNoticePopup.ShowOnFirstLaunch.Touch(LocalStorage.Uin);
            }
        }

        public void RebuildEntriesList()
        {
            // Old item objects are removed before the refresh starts, so a repeated rebuild does
            // not stack new items on top of old ones.
            ClearGrids();
            ToggleLoadingLayer(true);

            MyBag.Data.Refresh(
                () =>
                {
                    // Skips all work if the panel was destroyed while MyBag.Data.Refresh was
                    // pending.
                    if(this == null || this.gameObject == null)
                    {
                        return;
                    }
                    ToggleLoadingLayer(false);
                    // Any exception while building items or rows goes to OnInitializeFailure, and
                    // OnInitializeFinish is then not called.
                    try
                    {
                        itemPrefab = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Lobby/Exchange/ExchangeItemInStore");

                        var entries = GameManager.GetConfigManager().GetConfig<StoreConfig>().Exchange.Entries;

                        for (var i = 0; i < entries.Length; i++)
                        {
                            var itemObject = NGUITools.AddChild(storeGoodsGrid.gameObject, itemPrefab);
                            var item = itemObject.GetComponent<ExchangeItemInStore>();
                            var myItem = MyBag.Data.Get(entries[i].UseItemID);
                            item.parent = this;
                            item.SetInfo(entries[i], myItem);
                        }

                        // Ceiling of entries / 3, for three items per row: 7 entries give 2 + 1 =
                        // 3 rows, and 6 entries give exactly 2.
                        var needLines = entries.Length / 3 + (entries.Length % 3 > 0 ? 1 : 0);
                        // Surplus rows are deactivated rather than destroyed and kept in lineList,
                        // so a later rebuild with more entries reuses them before creating new
                        // ones.
                        for (var i = lineList.Count - 1; i >= needLines; --i)
                        {
                            lineList[i].SetActive(false);
                        }

                        for (var i = 0; i < needLines; ++i)
                        {
                            if (lineList.Count <= i)
                            {
                                lineList.Add(NGUITools.AddChild(storeLineGrid, storeLine));
                            }
                            lineList[i].SetActive(true);
                        }

                        // repositionNow makes each UIGrid lay out its children again, and
                        // ResetPosition returns the scroll view to its start so the new list is
                        // shown from the top.
                        storeLineGrid.GetComponent<UIGrid>().repositionNow = true;
                        storeGoodsGrid.GetComponent<UIGrid>().repositionNow = true;
                        storeGoodsGrid.GetComponentInParent<UIScrollView>().ResetPosition();

                        if (OnInitializeFinish != null)
                        {
                            OnInitializeFinish();
                        }
                    }
                    catch (Exception)
                    {
                        OnInitializeFailure();
                    }
                },
                () => 
                { 
                    if(this == null || this.gameObject == null)
                    {
                        return;
                    }
                    ToggleLoadingLayer(false);
                    OnInitializeFailure();
                }
            );
        }

        public void ToggleLoadingLayer(bool active)
        {
            if (loadingGameObject != null)
            {
                loadingGameObject.SetActive(active);
            }
        }

        public void PersonalInfo_OnClick()
        {
            ToggleLoadingLayer(true);

            Adapter.RegisterInfoGet(
                (isSet, info) =>
                {
                    ToggleLoadingLayer(false);

                    var uiRoot = UIManager.GetInstance().uiroot;
                    var popupPrefab = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Lobby/Exchange/ExchangePersonalInfoPopup");
                    var popupObject = NGUITools.AddChild(uiRoot.gameObject, popupPrefab);

                    var popup = popupObject.GetComponent<PersonalInfoPopup>();
                    // isSet false means the server has no stored info, so the popup opens as an
                    // empty form instead of being filled.
                    if (isSet)
                    {
                        popup.Initialize(info);
                    }
                    else
                    {
                        popup.Initialize();
                    }
                },
                () =>
                {
                    ToggleLoadingLayer(false);
                    ShowError_NetworkError();
                }
            );
        }

        public void ExchangeRecord_OnClick()
        {
            var uiRoot = UIManager.GetInstance().uiroot;
            var popupPrefab = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Lobby/Exchange/ExchangeRecordPopup");
            var popupObject = NGUITools.AddChild(uiRoot.gameObject, popupPrefab);
        }

        public void Notice_OnClick()
        {
            var uiRoot = UIManager.GetInstance().uiroot;
            var popupPrefab = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Lobby/Exchange/ExchangeNoticePopup");
            var popupObject = NGUITools.AddChild(uiRoot.gameObject, popupPrefab);
        }

        private void OnInitializeFailure()
        {

        }

        public void ClearGrids()
        {
            var oldItems = storeGoodsGrid.GetComponentsInChildren<ExchangeItemInStore>();
            foreach (var t in oldItems)
            {
                // DestroyImmediate removes the old items at once. Destroy would wait until the end
                // of the frame, leaving them among the grid's children while the new items are
                // added.
                DestroyImmediate(t.gameObject);
            }
        }

        private void ShowError_NetworkError()
        {
            var text = "网络故障，请稍后再试。";
            UIManager.GetInstance().ShowMessageBox(text, () => { }, false, false);
        }
    }
}
