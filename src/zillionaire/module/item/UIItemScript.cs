namespace zillionaire.module.item
{
    /// <summary>
    /// The item screen's tabs.
    /// </summary>
    public enum ItemTag
    {
        List,
        Buy
    }

    /// <summary>
    /// The item window; itemTag is the open tab.
    /// </summary>
    public class UIItemScript : AbsUIWindow
    {
        public ItemTag itemTag;
    }
}
