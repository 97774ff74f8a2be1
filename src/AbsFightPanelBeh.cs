/*
 * Base behaviour for fight-scene panels. Show activates the object, and Close waits for the end of
 * the frame before it re-enables tile touch and hides the panel. Subclasses clear their state by
 * overriding the ResetUIData hook.
 */
using UnityEngine;
using System.Collections;

public abstract class AbsFightPanelBeh:MonoBehaviour
{
    protected AbsFightPanelBeh() { }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        // Unity cannot start coroutines on an inactive object, so an inactive panel is left alone.
        if(gameObject.activeSelf)
        {
            StartCoroutine(CloseUIInput());
        }
    }

    public virtual void CloseImmediately()
    {
        ResetUIData();
        TileLayerBeh.Instance().IsAllowedTouch = true;
        gameObject.SetActive(false);
        // Cancels any pending CloseUIInput or AutoDisappear so it cannot run again later.
        StopAllCoroutines();
    }

    public virtual void ResetUIData()
    {
    }

    IEnumerator CloseUIInput()
    {
        yield return new WaitForEndOfFrame();
        TileLayerBeh.Instance().IsAllowedTouch = true;
        gameObject.SetActive(false);
        ResetUIData();
    }

    protected IEnumerator AutoDisappear(float duration)
    {
        yield return new WaitForSeconds(duration);
        // Goes through Close, so hiding takes one more frame.
        Close();
    }

    protected UIFightSceneBeh GetUIFightScene()
    {
        UIFightSceneBeh scene = UIFightSceneBeh.Instance();
        LogModule.LogAssert(scene != null, "NOT UIFightSceneBeh");
        return scene;
    }
}
