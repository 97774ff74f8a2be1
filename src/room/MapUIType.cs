/// <summary>
/// The slot a map item stands in on the three-slot map carousel; Wait is the hidden one.
/// </summary>
public enum MapUIType
{
    Left,
    Right,
    Middle,
    Wait
}
