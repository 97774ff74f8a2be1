/// <summary>
/// The map kinds of the map selectors. The values are the ids of the selector items: star 0,
/// world 1, random 2.
/// </summary>
public enum MapType
{
    Star,
    World,
    Random
}
