/// <summary>
/// The window manager's default window is set to LOGIN when this object wakes.
/// </summary>
public class WindowLoginScript: AbsUIWindow
{

	public AbsUIWindow login;
	// Use this for initialization
	public override void OnAwake () 
	{
		
		WindowManagerBeh.defaultWindow=Window.LOGIN;
	}
	
}
