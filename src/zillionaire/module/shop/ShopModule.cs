namespace zillionaire.module.shop
{
    /// <summary>
    /// The shop's tabs.
    /// </summary>
    public enum Enter
    {
        Gold,
        Clover,
        Diamond
    }

    /// <summary>
    /// Where the shop goes back to.
    /// </summary>
    public enum ReturnType
    {
        Null,
        HeroStrengthen,
        BuyItem
    }

    /// <summary>
    /// Opens the shop on a tab, or switches the open shop to it.
    /// </summary>
    public class ShopModule
    {
        private static ShopModule instance;

        public static ShopModule Instance()
        {
            if (null == instance)
            {
                instance = new ShopModule();
            }
            return instance;
        }

        /// <summary>
        /// The tab the shop shows.
        /// </summary>
        public Enter FunEnter { get; private set; }

        public ReturnType ReturnFunc { get; set; }

        public void EnterGold(bool isNew)
        {
            EnterShop(Enter.Gold, isNew);
        }

        public void EnterClover(bool isNew)
        {
            EnterShop(Enter.Clover, isNew);
        }

        public void EnterDiamond(bool isNew)
        {
            EnterShop(Enter.Diamond, isNew);
        }

        /// <summary>
        /// isNew pushes the shop window; otherwise the open shop switches its tab.
        /// </summary>
        private void EnterShop(Enter enter, bool isNew)
        {
            FunEnter = enter;
            if (isNew)
            {
                WindowManagerBeh.Instance().PushWindow(Window.SHOP);
            }
            else
            {
                ((UIShopScript)WindowManagerBeh.Instance().GetWindow(Window.SHOP)).ShowTab();
            }
        }
    }
}
