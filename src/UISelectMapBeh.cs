/*
 * Drives the map carousel. It keeps track of which UIMapItem sits left, middle and right, rotates
 * them on button clicks, and once the animation settles writes the chosen map type and map id into
 * RoomModule. A click disables both buttons, tells the items to tween, and schedules ReplaceModule
 * half a second later. ReplaceModule lets each item re-read its slot and then re-enables the
 * buttons.
 */
using UnityEngine;
using zillionaire.module.enterRoom;

public class UISelectMapBeh : MonoBehaviour {

    public System.Collections.Generic.List<UIMapItem> mapList;

    public UIMapItem leftMap;
    public UIMapItem rightMap;
    public UIMapItem middleMap;
    
    public UIButton leftBtn;
    public UIButton rightBtn;
	
    public UIEnterRoomScene enterRoomScene;

    /// <summary>
    /// Maps an item id to its map type. It is filled in Start for ids 0, 1 and 2 only.
    /// </summary>
    System.Collections.Generic.Dictionary<string, MapType> mapDic =new System.Collections.Generic.Dictionary<string, MapType> ();
 
    /// <summary>
    /// Singleton. The first instance to run Awake stays registered, and later ones are ignored.
    /// </summary>
    static UISelectMapBeh selectMapBeh=null;
    public static UISelectMapBeh Instance()
    {
        return selectMapBeh;
    }
    void Awake()
    {
        if (selectMapBeh == null)
        {
            selectMapBeh = this;
        }
    }

	// Use this for initialization
	void Start () {
        // Ids must be assigned before SetInitFormMap, because it finds items by id. Each id is the
        // item's list position as a string.
        InitMapId();
        System.Collections.Generic.List<string> initFormList=new System.Collections.Generic.List<string> ();
        //初始化2个地图
        initFormList.Add("0");
        initFormList.Add("2");
		// Starts with item 0 on the left, item 2 on the right and item 1 in the middle. Items not
		// placed stay waiting at the centre.
		SetInitFormMap(initFormList,"1");
        mapDic.Add("0",MapType.Star);
        mapDic.Add("1",MapType.World);
        mapDic.Add("2",MapType.Random);
	}

    private void InitMapId()
    {
        for (int i = 0; i < mapList.Count; i++)
        {
            mapList[i].id = i.ToString();
        }
    }

    private void SetInitFormMap(System.Collections.Generic.List<string> activeIdList,string middleId)
    {
        LogModule.LogAssert(activeIdList.Count == 2, "Set Init MapList count has error");
        leftMap = GetMapItem(activeIdList[0]);
        rightMap = GetMapItem(activeIdList[1]);
        middleMap = GetMapItem(middleId);

        leftMap.SetUI(MapUIType.Left);
        rightMap.SetUI(MapUIType.Right);
        middleMap.SetUI(MapUIType.Middle);
    }

    /// <summary>
    /// Linear search by id. Returns null when no item has that id.
    /// </summary>
    private UIMapItem GetMapItem(string id)
    {
        foreach (UIMapItem mapItem in mapList)
        {
            if (mapItem.id.Equals(id))
            {
                return mapItem;
            }
        }
        return null;
    }

    public void LeftBtnClick()
    {
        // Both buttons stay off until ReplaceModule runs, so a second click cannot start tweens
        // while the slot fields are stale.
        leftBtn.isEnabled = rightBtn.isEnabled = false;
        // The item after the right map, wrapping to the first, moves to the right slot. The right
        // map then moves to the middle and the middle map to the left.
        UIMapItem rightMapDrag=GetRightBenchMap();
        rightMapDrag.ModifyType(rightMapDrag.MapType, MapUIType.Right);
        rightMap.ModifyType(MapUIType.Right, MapUIType.Middle);
        middleMap.ModifyType(MapUIType.Middle, MapUIType.Left);
        // 0.5 seconds outlasts the 0.3 second tweens, so items are at rest when their positions
        // are read.
        this.Invoke("ReplaceModule",0.5f);
    }

    public void RightBtnClick()
    {
        leftBtn.isEnabled = rightBtn.isEnabled = false;
        UIMapItem leftMapDrag = GetLeftBenchMap();
        leftMapDrag.ModifyType(leftMapDrag.MapType, MapUIType.Left);
        leftMap.ModifyType(MapUIType.Left, MapUIType.Middle);
        middleMap.ModifyType(MapUIType.Middle, MapUIType.Right);
        this.Invoke("ReplaceModule",0.5f);
    }

    private void ReplaceModule()
    {
        foreach (UIMapItem mapItem in mapList)
        {
            mapItem.ModifyModule();
        }

        leftBtn.isEnabled = rightBtn.isEnabled = true;
        // The middle item's id picks the map type, and the battle config's MapList picks the map
        // id: Star uses entry 0 and World uses entry 1.
        RoomModule.Instance().mapType =mapDic[middleMap.id];
		string fightid = RoomModule.Instance().battleID;
        switch(RoomModule.Instance().mapType){
            case MapType.World:
                RoomModule.Instance().mapID=config.Config.Instance().GetFightingBattleConfig(fightid).MapList[1];
                break;
            case MapType.Star:
                RoomModule.Instance().mapID=config.Config.Instance().GetFightingBattleConfig(fightid).MapList[0];
                break;
            case MapType.Random:
			// The int Range excludes the max, so any MapList entry can be picked.
			int mapIdx = Random.Range(0,config.Config.Instance().GetFightingBattleConfig(fightid).MapList.Count);
			RoomModule.Instance().mapID=config.Config.Instance().GetFightingBattleConfig(fightid).MapList[mapIdx];
                break;
        }
    }

    /// <summary>
    /// Returns the item's index in mapList, or 0 after the assert when the item is absent.
    /// </summary>
    private int GetMapIdx(UIMapItem mapItem)
    {
        LogModule.LogAssert(mapList.Contains(mapItem),"get map idx,but the list dont exist this item");
        for(int i=0;i<mapList.Count;i++)
        {
            if (mapList[i] == mapItem)
                return i;
        }
        return 0;
    }

    /// <summary>
    /// Picks the item before the left map to enter the left slot, and in that case first sends the
    /// right map to Wait. When the left map is first in the list, the pick wraps to the last item
    /// and the right map is not parked.
    /// </summary>
    private UIMapItem GetLeftBenchMap()
    {
        if (GetMapIdx(leftMap) - 1 >= 0)
        {
            rightMap.ModifyType(MapUIType.Right, MapUIType.Wait);
            return mapList[GetMapIdx(leftMap) - 1];
        }
        else
        {
            return mapList[mapList.Count - 1];
        }
    }

    /// <summary>
    /// Mirror of GetLeftBenchMap. Picks the item after the right map and parks the left map in
    /// Wait, unless the pick wraps to item 0.
    /// </summary>
    private UIMapItem GetRightBenchMap()
    {
        if (GetMapIdx(rightMap) + 1 < mapList.Count)
        {
            leftMap.ModifyType(MapUIType.Left, MapUIType.Wait);
            return mapList[GetMapIdx(rightMap) + 1];
        }
        else
        {
            return mapList[0];
        }
    }
}
