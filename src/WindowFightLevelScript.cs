/*
 * Window wrapper that exposes its fight level select scene component.
 */
using UnityEngine;
using zillionaire.module.enterRoom;

public class WindowFightLevelScript : AbsUIWindow {

    public UIFightLevelSelectScene fightLevel;
	
}
