using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Map carousel driven by dragging: a drag that ends to the left shows the next item, to the right
/// the previous one, wrapping at the ends.
/// </summary>
public class UIMapController : MonoBehaviour
{
    public delegate void OnDragging();
    public delegate void OnDragFinished();

    public OnDragging onDragging;
    public OnDragFinished onDragFinished;

    public List<UIMapItemModel> items;
    public UISprite mapSprite;

    private static UIMapController instance;
    private int current;
    private float dragDelta;

    public static UIMapController Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        // Starts on the item of the map type already chosen.
        SpecifyCurrentSlot(items.FindIndex(item => item.id == (int)RoomModule.Instance().mapType));
    }

    /// <summary>
    /// The drag input: delta is the horizontal move since the last call.
    /// </summary>
    public void OnDrag(float delta)
    {
        dragDelta += delta;
        if (null != onDragging)
        {
            onDragging();
        }
    }

    public void OnDragEnd()
    {
        if (dragDelta != 0)
        {
            SpecifyCurrentSlot((current + (dragDelta < 0 ? 1 : items.Count - 1)) % items.Count);
        }
        dragDelta = 0;
        if (null != onDragFinished)
        {
            onDragFinished();
        }
    }

    public void SpecifyCurrentSlot(int slot)
    {
        current = slot;
        mapSprite.spriteName = items[slot].spriteName;
    }

    public UIMapItemModel GetCurrentItem()
    {
        return items[current];
    }
}
