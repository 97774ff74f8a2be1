/*
 * Debug overlay for the map controller. A text field and button jump to a slot number, another
 * button shows the current item's id in a label, and a finished drag logs that id.
 */
using UnityEngine;

public class Test : MonoBehaviour {
    private string itemid = string.Empty;
    private string curid = string.Empty;
	// Use this for initialization
	void Start () {
        // Uses += so these handlers are added next to, not in place of, any others already on the
        // controller's callbacks.
        UIMapController.Instance().onDragging += Dragging;
        UIMapController.Instance().onDragFinished += Finish;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnGUI()
    {
        itemid = GUILayout.TextField(itemid);
        if (GUILayout.Button("Specify item"))
        {
            // Empty or non-numeric text in the field selects nothing.
            int slot;
            if (int.TryParse(itemid, out slot))
            {
                UIMapController.Instance().SpecifyCurrentSlot(slot);
            }
        }
        if (GUILayout.Button("get current"))
        {
            UIMapItemModel model = UIMapController.Instance().GetCurrentItem();
            curid = model.id.ToString();
        }
        GUILayout.Label(curid);
    }

    void Dragging()
    {
    }

    void Finish()
    {
        // Read when the drag ends, so the id is that of the item current once dragging stopped.
        UIMapItemModel model = UIMapController.Instance().GetCurrentItem();        
        curid = model.id.ToString();
        Debug.Log("finish  " + curid);
    }

    void ClickTmp()
    {
        Debug.Log("ddddddddddddddddddd");
    }
}
