/*
 * Drives the in-room chat panel. It sends typed text through RoomModule, appends incoming lines to
 * a label, and offers quick phrases. Quick phrases combine three fixed translated entries with
 * user-edited ones. Awake loads the edited phrases from a binary file before it builds both grids,
 * so reading the file must come first. Finishing an edit rebuilds the list from the ten editor
 * rows, rebuilds the phrase grid with edited phrases ahead of fixed ones, and rewrites the file. A
 * shared RoomModule flag decides whether incoming chat is shown, and enabling the panel or opening
 * the dialogue turns that flag back on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDialoguePanel : MonoBehaviour 
{
    public UIPanel dialoguePanel;
    public UIInput chatInput;
    public UILabel draggleLabel;
    public UIPanel editorCharPanel;
    public UIGrid usefulCharGrid;
    public UIGrid editorCharGrid;
    public UISprite refuseDialogueSprite;
    public UIButton refuseBtn;
    
    /// <summary>
    /// Prefabs loaded once in Awake: one is a phrase button for the quick-phrase grid and the other
    /// is an editable row for the editor grid.
    /// </summary>
    private UnityEngine.Object usefulItem;
    private UnityEngine.Object editorUsefulItem;
    
    /// <summary>
    /// Fixed phrases taken from translation config; they are placed after the edited ones in the
    /// grid.
    /// </summary>
    List<string> usefulCharList = new List<string>();
    /// <summary>
    /// User-edited phrases, persisted to the UsefulChar file. They are refilled by
    /// FinishEditorCharClick and exposed through AddUsefulCharList.
    /// </summary>
    List<string> addUsefulCharList = new List<string>();
    List<EditorCharScript> editorCharScriptList = new List<EditorCharScript>();
    
    /// <summary>
    /// Instantiated phrase buttons are kept here so FinishEditorCharClick can destroy them before
    /// it rebuilds the grid.
    /// </summary>
    List<GameObject> showUseCharList = new List<GameObject>();
    /// <summary>
    /// Colour tags put in front of each chat line: red for the local player and white for everyone
    /// else.
    /// </summary>
    private const string colorRed = "[ff0000]";
    private const string colorWhite = "[ffffff]";
    
    public void Awake()
    {
        usefulCharList.Add(config.Config.GetTranslateDescription("6010003"));
        usefulCharList.Add(config.Config.GetTranslateDescription("6010004"));
        usefulCharList.Add(config.Config.GetTranslateDescription("6010005"));
        
        usefulItem = Resources.Load("Prefabs/EnterRoom/UsefulChar");
        editorUsefulItem = Resources.Load("Prefabs/EnterRoom/DialogueEditorItem");
        
        ReadEditorChar();
        
        ShowUsefulList();
        
        ShowEditorCharList();
    }
    
    private void OnEnable()
    {
        // Each time the panel becomes active, incoming chat is accepted again and the refuse
        // marker is hidden.
        RoomModule.Instance().receiveDialogue = true;
        refuseDialogueSprite.gameObject.SetActive(false);
        refuseBtn.isEnabled = true;
    }
    
    public void Update()
    {
        // Asks for a grid layout every frame, so items added or destroyed elsewhere get
        // repositioned without an explicit call.
        usefulCharGrid.repositionNow = true;
        editorCharGrid.repositionNow = true;
    }
    
    public void DialogueClick()
    {
        if (!RoomModule.Instance().receiveDialogue)
        {
            RoomModule.Instance().receiveDialogue = true;
            refuseDialogueSprite.gameObject.SetActive(false);
        }
        
        dialoguePanel.gameObject.SetActive(true);
        refuseBtn.isEnabled = true;
    }
    
    public void OnSendButtonClick()
    {
        // Empty input sends nothing. After a send, the field is cleared.
        if (string.IsNullOrEmpty(chatInput.value))
        {
            return;
        }
        RoomModule.Instance().Chat(chatInput.value);
        chatInput.value = string.Empty;
    }
    
    public void CancelButtonClick()
    {
        dialoguePanel.gameObject.SetActive(false);
    }

    public void ClearButtonClick()
    {
        chatInput.value = string.Empty;
    }
    
    public void ShowChat (protocol.PlayerEnum playerIdx, string playerName, string content)
    {
        // Lines that arrive while receiveDialogue is false are dropped, not buffered. Each line
        // starts with a newline, so the first shown line follows an empty one.
        if(RoomModule.Instance().receiveDialogue) {
            if (playerIdx.Equals(RoomModule.Instance().MyPlayerIndex))
            {
                draggleLabel.text += "\n" + colorRed +  playerName + ": " + content;
            }
            else
            {
                draggleLabel.text += "\n" + colorWhite + playerName + ": " + content;
            }
        }
    }
    
    public void EditorCharClick()
    {
        editorCharPanel.gameObject.SetActive(true);
    }
    
    #region UsefulChar
    
    public void ShowUsefulList()
    {
        // Edited phrases are instantiated first, so they appear ahead of the fixed ones in the
        // grid.
        foreach (string str in addUsefulCharList)
        {
            GameObject item = Instantiate(usefulItem) as GameObject;
            item.GetComponent<UsefulCharScript>().Show(str);
            zillionaire.uicommon.UICommon.AddParent(usefulCharGrid.gameObject, item);
            showUseCharList.Add(item);
        }
        
        foreach (string str in usefulCharList)
        {
            GameObject item = Instantiate(usefulItem) as GameObject;
            item.GetComponent<UsefulCharScript>().Show(str);
            zillionaire.uicommon.UICommon.AddParent(usefulCharGrid.gameObject, item);
            showUseCharList.Add(item);
        }
        usefulCharGrid.repositionNow = true;
    }
    
    #endregion
    
    #region EditorChar
    
    public void CloseEditorClick()
    {
        editorCharPanel.gameObject.SetActive(false);
    }
    
    public void ShowEditorCharList()
    {
        // Always creates exactly ten editor rows. Saved phrases fill rows from index 0 in order,
        // and rows past the saved count get no Show call.
        for (int i = 0; i < 10; i++)
        {
            GameObject item = Instantiate(editorUsefulItem) as GameObject;
            zillionaire.uicommon.UICommon.AddParent(editorCharGrid.gameObject, item);
            editorCharScriptList.Add(item.GetComponent<EditorCharScript>());
        }
        
        int index = 0;
        foreach (string str in addUsefulCharList)
        {
            editorCharScriptList[index].Show(str);
            index++;
        }
    }
    
    public void FinishEditorCharClick()
    {
        // The list is cleared before the rows run AddEditorChar. The rebuilt grid and the saved
        // file therefore hold only what the list contains after those calls.
        addUsefulCharList.Clear();
        
        foreach (EditorCharScript script in editorCharScriptList)
        {
            script.AddEditorChar();
        }
        
        // Old buttons are destroyed and the tracking list is emptied. The grid is then rebuilt in
        // the same order as ShowUsefulList: edited phrases first, fixed ones after.
        foreach (GameObject go in showUseCharList)
        {
            Destroy(go);
        }
        showUseCharList.Clear();
        
        foreach (string str in addUsefulCharList)
        {
            GameObject item = Instantiate(usefulItem) as GameObject;
            item.GetComponent<UsefulCharScript>().Show(str);
            zillionaire.uicommon.UICommon.AddParent(usefulCharGrid.gameObject, item);
            showUseCharList.Add(item);
        }
        
        foreach (string str in usefulCharList)
        {
            GameObject item = Instantiate(usefulItem) as GameObject;
            item.GetComponent<UsefulCharScript>().Show(str);
            zillionaire.uicommon.UICommon.AddParent(usefulCharGrid.gameObject, item);
            showUseCharList.Add(item);
        }
        
        editorCharPanel.gameObject.SetActive(false);
        usefulCharGrid.repositionNow = true;
        
        SaveEditorChar();
    }
    
    void SaveEditorChar()
    {
        // The layout is an Int32 count followed by that many length-prefixed strings from
        // BinaryWriter.Write(string). FileMode.Create overwrites any earlier file, and
        // ReadEditorChar reads this same layout back.
        string path = System.IO.Path.Combine(Application.persistentDataPath, "UsefulChar");
        
        System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
        System.IO.BinaryWriter writer = new System.IO.BinaryWriter(fs);

        writer.Write(addUsefulCharList.Count);
        foreach (string str in addUsefulCharList)
        {
            writer.Write(str);
        }

        writer.Close();
        fs.Close();
    }
    
    void ReadEditorChar()
    {
        string path = System.IO.Path.Combine(Application.persistentDataPath, "UsefulChar");

        if (System.IO.File.Exists(path))
        {
            System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open);
            System.IO.BinaryReader reader = new System.IO.BinaryReader(fs);
            
            // A zero-length file counts as no edited phrases. Otherwise the first Int32 gives how
            // many strings follow; for example, a count of 2 makes the loop run for i = 1 and 2
            // and read two strings.
            if (reader.BaseStream.Length > 0)
            {
                int count = reader.ReadInt32();
                for (int i = 1; i < (count + 1); i++)
                {
                    addUsefulCharList.Add(reader.ReadString());
                }
            }

            reader.Close();
            fs.Close();
        }
    }
    
    /// <summary>
    /// Replacing the list through the setter changes what FinishEditorCharClick rebuilds from and
    /// what SaveEditorChar writes.
    /// </summary>
    public List<string> AddUsefulCharList
    {
        get { return addUsefulCharList; }
        set { addUsefulCharList = value; }
    }
    #endregion

    public void RefuseDialogueClick()
    {
        // Clears the shared flag so ShowChat drops incoming lines. The marker stays until
        // DialogueClick or OnEnable turns reception back on.
        refuseDialogueSprite.gameObject.SetActive(true);
        RoomModule.Instance().receiveDialogue = false;
        refuseBtn.isEnabled = !refuseBtn.isEnabled;
    }
}
