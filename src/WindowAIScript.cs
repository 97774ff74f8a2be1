/*
 * Window wrapper that exposes its UIFightAIScript to the window system.
 */
using UnityEngine;
using zillionaire.module.enterRoom;

public class WindowAIScript : AbsUIWindow {

    public UIFightAIScript fightAIScript;
	
}
