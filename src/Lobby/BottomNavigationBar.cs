/*
 * Controls the lobby's bottom bar of optional buttons. Show and Hide toggle the bar and attach or
 * detach the exchange red-dot handler on MyBag.Data.onRefresh. ToggleMoreOptionsButtons activates
 * each button according to its own display check, asks the grid to re-layout and sizes the
 * background to the number of visible buttons.
 */
using ValviDor;
using System;
using UnityEngine;
using RenviNor;

namespace Lobby
{
    // 导航条，包含部落、游戏圈、兑换、客服按钮
    public class BottomNavigationBar : MonoBehaviour
    {	
		[Header("气泡背景")]
        public UISprite Background;
		
		[Header("【部落】按钮")]
		public UIWidget BuluoContainer;
        
		[Header("【游戏圈】按钮")]
		public UIWidget GameCircleContainer;

		[Header("【兑换】按钮")]
		public UIWidget ExchangeContainer;
		
		[Header("【客服】按钮")]
		public UIWidget ServiceContainer;

		[Header("兑换红点")]
		public GameObject ExchangeRedPoint;
		
		[Header("网格节点")]
		public UIGrid BtnGrid;
		
		private const int MOREOPTIONS_BG_WIDTH_BASIC = 30;
        private const int MOREOPTIONS_BG_WIDTH_INCREMENTS = 126;
        private const int MOREOPTIONS_ENTRIES_INITIAL_X = 35;
        private const int MOREOPTIONS_ENTRIES_INITIAL_Y = 11;

        void Start()
        {
			Show();
			// Start runs on an active bar, where Show returns at once; the hook is attached here, once
			// (Show has attached it already when the bar was hidden before Start and shown again).
			MyBag.Data.onRefresh -= new System.Action(ExchangeRedPointDeal);
			MyBag.Data.onRefresh += new System.Action(ExchangeRedPointDeal);
        }

        public void Show()
        {
            if (gameObject.activeSelf)
            {
                return;
            }

			// Subscribing only when the bar actually becomes active keeps the subscription paired
			// with the unsubscribe in Hide.
			MyBag.Data.onRefresh += new System.Action(ExchangeRedPointDeal);

            gameObject.SetActive(true);
        }

		public void ExchangeRedPointDeal()
		{
			if (ExchangeRedPoint != null)
			{
				// The red dot follows LocalStorage.IsCanExchange on each bag refresh.
				ExchangeRedPoint.SetActive(LocalStorage.IsCanExchange());
			}
		}

        public void Hide()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }

			// A new delegate built from the same method compares equal, so this removes the
			// handler added in Show.
			MyBag.Data.onRefresh -= new System.Action(ExchangeRedPointDeal);

            gameObject.SetActive(false);
        }
		
		void OnDestroy()
        {
            // Hide unsubscribes only if the bar is still active when it is destroyed.
            Hide();
        }
		
		public void ToggleMoreOptionsButtons()
        {
            int totalVisible = 0;

            if (Buluo.ShouldDisplay())
            {
                BuluoContainer.gameObject.SetActive(true);
                ++totalVisible;
            }
            else
            {
                BuluoContainer.gameObject.SetActive(false);
            }

            if (GameCircle.ShouldDisplay())
            {
                GameCircleContainer.gameObject.SetActive(true);
                ++totalVisible;
            }
            else
            {
                GameCircleContainer.gameObject.SetActive(false);
            }

			// repositionNow makes the UIGrid lay out its active children again on its next update.
			BtnGrid.repositionNow = true;
			
			if (ValviDor.Exchange.Available.Is())
            {
                ExchangeContainer.gameObject.SetActive(true);
                ++totalVisible;
            }
            else
            {
                ExchangeContainer.gameObject.SetActive(false);
            }
			
			BtnGrid.repositionNow = true;
			
			var functionConfig = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
			// The service button needs both a XuanchangService config entry and its Enabled flag.
			if (functionConfig.XuanchangService != null && functionConfig.XuanchangService.Enabled)
            {
                ServiceContainer.gameObject.SetActive(true);
                ++totalVisible;
            }
            else
            {
                ServiceContainer.gameObject.SetActive(false);
            }

            // 按钮重新排序
			BtnGrid.repositionNow = true;

            // Example: 3 visible buttons give 126 + 90 * 2 = 306; 0 or 1 visible gives 126.
            if (totalVisible > 1)
            {
                Background.width = MOREOPTIONS_BG_WIDTH_INCREMENTS + (90 * (totalVisible - 1));
            }
            else
            {
                Background.width = MOREOPTIONS_BG_WIDTH_INCREMENTS;
            }
        }
    }
}
