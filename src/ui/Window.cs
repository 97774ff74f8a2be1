/// <summary>
/// Ids of the windows that WindowManagerBeh shows; each id's view is Prefabs/Window/&lt;id&gt;.
/// </summary>
public enum Window
{
    LOGIN,
    MAIN,
    FightLevel,
    RoomModel,
    AI,
    QuickRoom,
    QuickTeamRoom,
    CreatRoom,
    CreatTeamRoom,
    SHOP,
    HERO,
    ITEM,
    BlankWindow
}
