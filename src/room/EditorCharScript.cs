using UnityEngine;

/// <summary>
/// One of the ten slots where the player writes an own chat phrase.
/// </summary>
public class EditorCharScript : MonoBehaviour
{
    public UIInput input;

    public void Show(string text)
    {
        input.value = text;
    }

    /// <summary>
    /// Adds this slot's phrase, when not empty, to the own phrases of the chat panel above it.
    /// </summary>
    public void AddEditorChar()
    {
        if (string.IsNullOrEmpty(input.value))
        {
            return;
        }
        Transform parent = transform;
        while (null == parent.GetComponent<UIDialoguePanel>())
        {
            parent = parent.parent;
        }
        parent.GetComponent<UIDialoguePanel>().AddUsefulCharList.Add(input.value);
    }
}
