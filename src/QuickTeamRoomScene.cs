/*
 * Team-room screen that only resets every seat item when it is enabled.
 */
using UnityEngine;
using config;
using protocol;
using zillionaire.uicommon;



public class QuickTeamRoomScene : UIRoomScene 
{
    public override void OnRoomEnable() {
        foreach (QuickRoomItem item in playerBeh.lists) {
            item.Init();
        }
    }
}
