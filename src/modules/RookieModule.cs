/// <summary>
/// The newbie teaching fight.
/// </summary>
public class RookieModule
{
    private static RookieModule instance;

    public bool IsTeaching { get; private set; }

    public static RookieModule Instance()
    {
        if (instance == null)
        {
            instance = new RookieModule();
        }
        return instance;
    }

    public void StartTeaching()
    {
        IsTeaching = true;
        LogModule.Log("Rookie teaching started");
    }
}
