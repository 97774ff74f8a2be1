namespace zillionaire.module.main
{
    /// <summary>
    /// The main window; its screen is outside this part.
    /// </summary>
    public class UIMainScript : AbsUIWindow
    {
    }
}
