namespace zillionaire.module.herocard
{
    /// <summary>
    /// The hero card window; cardTag is the open tab.
    /// </summary>
    public class UIHeroCardScript : AbsUIWindow
    {
        public CardTag cardTag;
    }
}
