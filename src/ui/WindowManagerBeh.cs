using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The window stack. Each window id has one live object: a child of this object named after the
/// id, or one made once from Prefabs/Window/&lt;id&gt; under this object. Only the current window is
/// shown. Window views are saved inactive, so a window wakes when it is first shown.
/// </summary>
public class WindowManagerBeh : MonoBehaviour
{
    public static Window defaultWindow;
    public static Window curWindow;

    private static WindowManagerBeh instance;
    private Dictionary<Window, GameObject> windows = new Dictionary<Window, GameObject>();
    private List<Window> stack = new List<Window>();

    public static WindowManagerBeh Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            Window id;
            if (Enum.TryParse(child.name, out id))
            {
                windows[id] = child;
            }
        }
    }

    void Start()
    {
        PushWindow(defaultWindow);
    }

    /// <summary>
    /// Shows the window on top of the current one. A window already in the stack is gone back to,
    /// dropping the windows above it.
    /// </summary>
    public void PushWindow(Window window)
    {
        int idx = stack.IndexOf(window);
        if (idx >= 0)
        {
            stack.RemoveRange(idx + 1, stack.Count - idx - 1);
        }
        else
        {
            stack.Add(window);
        }
        Show(window);
    }

    /// <summary>
    /// Closes the current window and shows the one below it.
    /// </summary>
    public void PopWindow()
    {
        if (stack.Count < 2)
        {
            return;
        }
        stack.RemoveAt(stack.Count - 1);
        Show(stack[stack.Count - 1]);
    }

    /// <summary>
    /// The window below the current one, or BlankWindow when there is none.
    /// </summary>
    public Window GetLastWindow()
    {
        return stack.Count < 2 ? Window.BlankWindow : stack[stack.Count - 2];
    }

    /// <summary>
    /// The window script of an open window (one in the stack), or null.
    /// </summary>
    public AbsUIWindow GetWindow(Window window)
    {
        return stack.Contains(window) ? windows[window].GetComponent<AbsUIWindow>() : null;
    }

    /// <summary>
    /// The T within the current window's object, or null.
    /// </summary>
    public T GetCurrentUIWindow<T>() where T : Component
    {
        GameObject go;
        return stack.Count > 0 && windows.TryGetValue(curWindow, out go) ? go.GetComponentInChildren<T>() : null;
    }

    /// <summary>
    /// Hides every window and empties the stack.
    /// </summary>
    public void CloseAllWindow()
    {
        stack.Clear();
        foreach (GameObject go in windows.Values)
        {
            go.SetActive(false);
        }
    }

    private void Show(Window window)
    {
        GameObject old;
        windows.TryGetValue(curWindow, out old);
        GameObject go = GetWindowObject(window);
        curWindow = window;
        if (old != null && old != go)
        {
            old.SetActive(false);
        }
        go.SetActive(true);
    }

    private GameObject GetWindowObject(Window window)
    {
        GameObject go;
        if (!windows.TryGetValue(window, out go))
        {
            go = Instantiate(Resources.Load("Prefabs/Window/" + window)) as GameObject;
            go.name = window.ToString();
            go.transform.parent = transform;
            windows[window] = go;
        }
        return go;
    }
}
