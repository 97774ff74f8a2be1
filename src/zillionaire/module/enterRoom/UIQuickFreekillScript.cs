/*
 * Room-type picker. Each button enters a room through RoomModule with the current battle id, the
 * map id from the enter-room scene and its own RoomType. The free-kill button opens a sub-panel in
 * place of itself, and the team button closes it again. OnEnable resets the picker to the closed
 * state whenever the object is shown.
 */
using UnityEngine;
using zillionaire.module.enterRoom;
using protocol;

namespace zillionaire.module.enterRoom
{
    public class UIQuickFreekillScript : MonoBehaviour
    {
        public GameObject freekillObj;
        public UIButton freekillBtn;
        public UIButton teamBtn;
        UIEnterRoomScene enterRoomScene;
        public UISprite newPlayerSprite;

        void OnEnable()
        {
            freekillObj.SetActive(false);
            freekillBtn.gameObject.SetActive(true);
            teamBtn.gameObject.SetActive(true);
        }

        // Use this for initialization
        void Start()
        {
            // The scene is taken from WindowManagerBeh only when the current window is a
            // UIEnterRoomScene. The click handlers read the map id from it.
            if (WindowManagerBeh.Instance().GetCurrentUIWindow<UIEnterRoomScene>() != null)
            {
                enterRoomScene = WindowManagerBeh.Instance().GetCurrentUIWindow<UIEnterRoomScene>();
            }
        }

        public void OnRandomClick()
        {
            RoomModule.Instance().EnterRoom(RoomModule.Instance().battleID, enterRoomScene.GetMapId(), RoomType.Random);
        }

        public void OnTwoPersonClick()
        {
            RoomModule.Instance().EnterRoom(RoomModule.Instance().battleID, enterRoomScene.GetMapId(), RoomType.Two);
            // During the tutorial, picking a two-player room also reports a newbie tracking point
            // read from config.
            if(!DataModule.Instance().MySelfDAO.NewBieFinished){
                TrackerSender.TutorialTracker(config.Config.Instance().GetConfigStringValue("NewbiePoint10"));
            }
        }

        public void OnThreePersonClick()
        {
            RoomModule.Instance().EnterRoom(RoomModule.Instance().battleID, enterRoomScene.GetMapId(), RoomType.Three);
        }

        public void OnFourPersonClick()
        {
            RoomModule.Instance().EnterRoom(RoomModule.Instance().battleID, enterRoomScene.GetMapId(), RoomType.Four);
        }

        public void OnTeamClick()
        {
            freekillObj.SetActive(false);
            freekillBtn.gameObject.SetActive(true);
            RoomModule.Instance().EnterRoom(RoomModule.Instance().battleID, enterRoomScene.GetMapId(), RoomType.Team);
        }

        /// <summary>
        /// Opening the sub-panel also hides newPlayerSprite, and OnEnable does not show it again.
        /// </summary>
        public void OnFreekillClick()
        {
            freekillObj.SetActive(true);
            freekillBtn.gameObject.SetActive(false);
            newPlayerSprite.gameObject.SetActive(false);
        }
    }
}
