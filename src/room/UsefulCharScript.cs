using UnityEngine;

/// <summary>
/// A chat phrase in the list; clicking it sends it to the room.
/// </summary>
public class UsefulCharScript : MonoBehaviour
{
    public UILabel label;

    private string text;

    public void Show(string text)
    {
        this.text = text;
        label.text = text;
    }

    public void OnClick()
    {
        RoomModule.Instance().Chat(text);
    }
}
