// Stands in for 2D Toolkit's sprites: tk2dSprite and tk2dSpriteCollectionData.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite showing one sprite of its collection, by id; the art is not drawn.
/// </summary>
public class tk2dSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public int spriteId;
    public int SortingOrder;

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
    }

    public int GetSpriteIdByName(string name)
    {
        return Collection.GetSpriteIdByName(name);
    }
}

/// <summary>
/// A sprite collection: a sprite's id is its index in spriteNames.
/// </summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();

    /// <summary>
    /// -1 when the collection has no sprite of that name.
    /// </summary>
    public int GetSpriteIdByName(string name)
    {
        return spriteNames.IndexOf(name);
    }
}
