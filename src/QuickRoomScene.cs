/*
 * Adapts the room screen to rooms whose seat count varies. Enabling resets every seat item, then
 * locks the seats past the room type's capacity: Two locks seats 2 and 3, and Three locks seat 3.
 * An unlock reopens one seat.
 */
using UnityEngine;
using protocol;
using config;
using zillionaire.uicommon;



public class QuickRoomScene : UIRoomScene 
{
    public override void OnRoomEnable() {
        foreach (QuickRoomItem item in playerBeh.lists) {
            item.Init();
        }
        switch (RoomModule.Instance().RoomType) {
            case RoomType.Two:
                (playerBeh.lists [2] as QuickRoomItem).ShowLockUI();
                (playerBeh.lists [3] as QuickRoomItem).ShowLockUI();
                break;
            case RoomType.Three:
                (playerBeh.lists [3] as QuickRoomItem).ShowLockUI();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The assert accepts only Three or Four. Three reopens seat 2 and Four reopens seat 3, which
    /// are the seats locked under Two and Three.
    /// </summary>
    public override void UnLockPosition() {
        LogModule.LogAssert(RoomModule.Instance().RoomType == RoomType.Three || RoomModule.Instance().RoomType == RoomType.Four, "UnLockRoomType is error!" + RoomModule.Instance().RoomType);
        switch (RoomModule.Instance().RoomType) {
            case RoomType.Three:
                (playerBeh.lists [2] as QuickRoomItem).UnLockRsp();
                break;
            case RoomType.Four:
                (playerBeh.lists [3] as QuickRoomItem).UnLockRsp();
                break;
            default:
                break;
        }
    }
}
