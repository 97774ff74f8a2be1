namespace zillionaire.module.main
{
    /// <summary>
    /// The main window; its screen is outside this part.
    /// </summary>
    public class UIMainScript : AbsUIWindow
    {
        /// <summary>
        /// The fight button: opens the fight tier screen.
        /// </summary>
        public void OnFightClick()
        {
            WindowManagerBeh.Instance().PushWindow(Window.FightLevel);
        }
    }
}
