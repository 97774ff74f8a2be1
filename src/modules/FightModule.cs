using protocol;

/// <summary>
/// Keeps the fight snapshot that the server sends at the start of a fight, for the fight scene.
/// </summary>
public class FightModule
{
    private static FightModule instance;

    public FightSnapshootDTO Snapshoot { get; private set; }

    public static FightModule Instance()
    {
        if (instance == null)
        {
            instance = new FightModule();
        }
        return instance;
    }

    /// <summary>
    /// The two numbers are unused here; RoomStartFightHandler passes -1, -1.
    /// </summary>
    public void CacheFightSnapshootData(FightSnapshootDTO snapshoot, int first, int second)
    {
        Snapshoot = snapshoot;
    }
}
