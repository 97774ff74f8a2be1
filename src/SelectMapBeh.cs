/*
 * Keeps the map-selection area's help button and description text in step with RoomModule's map
 * type. Start hooks the map controller's drag callbacks. Dragging hides the help button, and a
 * finished drag has RoomModule update its map type before the button and description are
 * refreshed. The help button opens the world or star help panel and remembers it so the close
 * button can hide that same panel.
 */
using UnityEngine;

public class SelectMapBeh : MonoBehaviour {

    public UIButton helpBtn;
    public UIPanel worldHelpPanel;
    public UIPanel starHelpPanel;
    public UILabel mapDesLabel;

    private UIPanel curHelpPanel;
	// Use this for initialization
	void Start () {
        // Plain assignment replaces any handler already set on these controller callbacks, so this
        // behaviour is the only listener.
        UIMapController.Instance().onDragging = new UIMapController.OnDragging(Dragging);
        UIMapController.Instance().onDragFinished = new UIMapController.OnDragFinished(SelectMapFinish);
        SetMapDes();
        // HelpBtnClick opens nothing for the Random type, so the button is shown only for the
        // other map types.
        helpBtn.gameObject.SetActive(RoomModule.Instance().mapType!=MapType.Random);
	}

    private void Dragging()
    {
        helpBtn.gameObject.SetActive(false);
    }

    private void SelectMapFinish()
    {
        RoomModule.Instance().SetMapType();
        helpBtn.gameObject.SetActive(RoomModule.Instance().mapType != MapType.Random);
        SetMapDes();
    }

    public void HelpBtnClick()
    {
        switch (RoomModule.Instance().mapType)
        {
            case MapType.World:
                worldHelpPanel.gameObject.SetActive(true);
                curHelpPanel = worldHelpPanel;
                break;
            case MapType.Star:
                starHelpPanel.gameObject.SetActive(true);
                curHelpPanel = starHelpPanel;
                break;
            case MapType.Random:
                break;
            default:
                break;
        }
    }

    private void SetMapDes()
    {
        switch (RoomModule.Instance().mapType)
        {
            case MapType.World:
			    mapDesLabel.text = config.Config.GetTranslateDescription("6000006");
                break;
            case MapType.Star:
			    mapDesLabel.text = config.Config.GetTranslateDescription("6000027");
                break;
            case MapType.Random:
			    mapDesLabel.text = config.Config.GetTranslateDescription("6000036");
                break;
        }
    }

    public void CloseBtnClick()
    {
        curHelpPanel.gameObject.SetActive(false);
    }
}
