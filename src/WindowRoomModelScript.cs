/*
 * Window wrapper that exposes its UIEnterRoomScene as roomModel.
 */
using UnityEngine;
using zillionaire.module.enterRoom;

public class WindowRoomModelScript :AbsUIWindow{

    public UIEnterRoomScene roomModel;
	
}
