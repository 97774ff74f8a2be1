/*
 * Button handlers that create a two-player or a team room with fixed battle and map ids.
 */
using UnityEngine;
using protocol;

public class UICreateRoomBeh : MonoBehaviour {

    public void OnSingleButtonClick()
    {
		RoomModule.Instance().CreateRoom("3", RoomType.Two, "301");
    }

    public void OnTeamButtonClick()
    {
		RoomModule.Instance().CreateRoom("3", RoomType.Team, "301");
    }
}
