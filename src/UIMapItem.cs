/*
 * One card in a three-slot map carousel. Each item starts shrunk, faded and behind at the centre.
 * SetUI snaps it into a slot, and ModifyType starts 0.3 second position, scale and alpha tweens
 * toward a new slot without changing MapType. After the tweens end, ModifyModule reads the resting
 * position and alpha to work out the new slot and registers the item on the UISelectMapBeh
 * singleton, so the selector must wait for the animation before calling it.
 */
using UnityEngine;

public class UIMapItem : MonoBehaviour {

    /// <summary>
    /// Side and waiting maps are drawn at 0.8 alpha and 0.8 scale. Only the middle map is fully
    /// opaque, which ModifyModule uses to tell Middle from Wait at the centre.
    /// </summary>
    private const float backMapAlpha = 0.8f;
    private const float middleMapAlpha = 1.0f;
    private const float animationDuration=0.3f;

    public string id;

    private UISprite mySprite;

    private TweenPosition myTweenPos;
    private TweenScale myTweenScale;
    private TweenAlpha myTweenAlpha;

    /// <summary>
    /// Current slot. Wait means parked at the centre position at back depth, behind the middle map.
    /// </summary>
    private MapUIType mapType=MapUIType.Wait;

    private Vector3 backMapScale=new Vector3(0.8f,0.8f,1.0f);
    private Vector3 middleScale = Vector3.one;
    private Vector3 leftPos = new Vector3(-250.0f, 0.0f, 0.0f);
    private Vector3 rightPos = new Vector3(250.0f, 0.0f, 0.0f);
    private Vector3 middlePos=Vector3.zero;

    private UIMapItem myMapItem;

    /// <summary>
    /// The middle map draws at depth 10, above the depth 9 used by the others.
    /// </summary>
    private int middleDepth=10;
    private int backDepth=9;
    public MapUIType MapType
    {
        get{ return mapType;}
        set {mapType=value;}
    }
	// Use this for initialization
    void Awake() {
        mySprite = GetComponent<UISprite>();
        
        myTweenPos = GetComponent<TweenPosition>();
        myTweenScale = GetComponent<TweenScale>();
        myTweenAlpha = GetComponent<TweenAlpha>();
        // Holds this same component so ModifyModule can hand it to the selector.
        myMapItem = GetComponent<UIMapItem>();
        // Awake applies the back look, so every item starts as a waiting map until SetUI moves it.
        InitMyMap();
    }

    /// <summary>
    /// Left and Right only move the item and keep the back scale and alpha from InitMyMap. Middle
    /// leaves the item at the centre and only raises scale, alpha and depth. Wait has no case, so
    /// for Wait only mapType changes.
    /// </summary>
    public void SetUI(MapUIType type)
    {
        switch (type)
        {
            case MapUIType.Left:
                this.transform.localPosition = leftPos;
                break;
            case MapUIType.Right:
                this.transform.localPosition = rightPos;
                break;
            case MapUIType.Middle:
                this.transform.localScale = Vector3.one;

                mySprite.alpha = 1.0f;
                mySprite.depth = middleDepth;
                break;

        }
        mapType = type;
    }

    private void InitMyMap()
    {
        this.transform.localScale = backMapScale;
        this.transform.localPosition = Vector3.zero;

        mySprite.alpha = backMapAlpha;
        mySprite.depth = backDepth;
    }
	
	/// <summary>
	/// from must match the item's current MapType. mapType itself is left unchanged here and is
	/// refreshed later by ModifyModule. The dispatch is on the slot being left.
	/// </summary>
	public void ModifyType (MapUIType from,MapUIType to) {
        LogModule.LogAssert(from == mapType, "the from type id not myMapType");
        switch (from)
        {
            case MapUIType.Middle:
                ModifyMiddle(to);
                break;
            case MapUIType.Left:
                ModifyLeft(to);
                break;
            case MapUIType.Right:
                ModifyRight(to);
                break;
            case MapUIType.Wait:
                ModifyWait(to);
                break;
        }
	}

    /// <summary>
    /// A middle map can only go to a side. It slides out, shrinks and fades to the back look, and
    /// drops to back depth at once, so the incoming map draws on top.
    /// </summary>
    private void ModifyMiddle(MapUIType toType)
    {
        LogModule.LogAssert(toType == MapUIType.Left || toType == MapUIType.Right, "modify middle map to has er");
        if (toType == MapUIType.Left)
        {
            myTweenPos.Begin(Vector3.zero, leftPos, animationDuration);
        }
        else if (toType == MapUIType.Right)
        {
            myTweenPos.Begin(Vector3.zero, rightPos, animationDuration);
        }

        myTweenScale.Begin(Vector3.one, backMapScale, animationDuration);
        myTweenAlpha.Begin(middleMapAlpha, backMapAlpha, animationDuration);
        mySprite.depth = backDepth;
    }

    /// <summary>
    /// Left to Middle grows and brightens the map and raises its depth. Left to Right or Wait only
    /// moves it and keeps the back look.
    /// </summary>
    private void ModifyLeft(MapUIType toType)
    {
        if (toType == MapUIType.Middle)
        {
            myTweenAlpha.Begin(backMapAlpha, middleMapAlpha, animationDuration);
            myTweenScale.Begin(backMapScale, Vector3.one, animationDuration);
            myTweenPos.Begin(leftPos, middlePos, animationDuration);
            mySprite.depth = middleDepth;
        }
        else if (toType == MapUIType.Right)
        {
            myTweenPos.Begin(leftPos, rightPos, animationDuration);
        }
        else if(toType==MapUIType.Wait)
        {
            myTweenPos.Begin(leftPos, middlePos, animationDuration);
        }

    }   

    private void ModifyRight(MapUIType toType)
    {
        if (toType == MapUIType.Middle)
        {
            myTweenScale.Begin(backMapScale, middleScale, animationDuration);
            myTweenAlpha.Begin(backMapAlpha, middleMapAlpha, animationDuration);
            myTweenPos.Begin(rightPos, middlePos, animationDuration);

            mySprite.depth = middleDepth;
        }else if(toType==MapUIType.Wait)
        {
            myTweenPos.Begin(rightPos, middlePos, animationDuration);
        }else if(toType==MapUIType.Left)
        {
            myTweenPos.Begin(rightPos, leftPos, animationDuration);
        }
    }

    /// <summary>
    /// A waiting map only slides out to a side. It already has the back look, either from InitMyMap
    /// or from leaving a side.
    /// </summary>
    private void ModifyWait(MapUIType toType)
    {
        LogModule.LogAssert(toType == MapUIType.Left || toType == MapUIType.Right, "modify wait map to has er");
        if (toType == MapUIType.Left)
        {
            myTweenPos.Begin(middlePos, leftPos, animationDuration);
        }
        else if (toType == MapUIType.Right)
        {
            myTweenPos.Begin(middlePos, rightPos, animationDuration);
        }

    }

    /// <summary>
    /// Infers the slot from where the tween left the item. The side positions mean Left or Right,
    /// and the centre means Middle at full alpha and Wait otherwise. Left, Right and Middle items
    /// overwrite the selector's matching field, while Wait items register nowhere. Any other
    /// position leaves mapType unchanged. Unity's Vector3 equality tolerates tiny float
    /// differences.
    /// </summary>
    public void ModifyModule()
    {
        if (mySprite.transform.localPosition== leftPos)
        {
            mapType = MapUIType.Left;
            UISelectMapBeh.Instance().leftMap = myMapItem;
        }else if (mySprite.transform.localPosition == rightPos)
        {
            mapType = MapUIType.Right;
            UISelectMapBeh.Instance().rightMap = myMapItem;
        }else if (mySprite.transform.localPosition == middlePos)
        {
            if (mySprite.alpha == middleMapAlpha)
            {
                mapType = MapUIType.Middle;
                UISelectMapBeh.Instance().middleMap = myMapItem;
            }
            else
            {
                mapType = MapUIType.Wait;
            }
        }
    }
}
