/*
 * Shows only the shop tab that ShopModule.FunEnter names, on enable and whenever ShopModule
 * switches an open shop's tab. The back button returns to the window below.
 */
using UnityEngine;

namespace zillionaire.module.shop
{
    /// <summary>
    /// The shop window: shows the tab that ShopModule.FunEnter names.
    /// </summary>
    public class UIShopScript : AbsUIWindow
    {
        public GameObject goldTab;
        public GameObject cloverTab;
        public GameObject diamondTab;

        /// <summary>
        /// EnterShop sets FunEnter before PushWindow, so the newly shown window already opens on
        /// the requested tab.
        /// </summary>
        public override void OnMonoEnable()
        {
            ShowTab();
        }

        public void ShowTab()
        {
            Enter enter = ShopModule.Instance().FunEnter;
            goldTab.SetActive(enter == Enter.Gold);
            cloverTab.SetActive(enter == Enter.Clover);
            diamondTab.SetActive(enter == Enter.Diamond);
        }

        public void OnBackClick()
        {
            WindowManagerBeh.Instance().PopWindow();
        }
    }
}
