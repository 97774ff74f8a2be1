using UnityEngine;

/// <summary>
/// Base of the window scripts: Unity's Awake, OnEnable, OnDisable and Update call the OnAwake,
/// OnMonoEnable, OnMonoDisable and OnMonoUpdate hooks that a window overrides.
/// </summary>
public class AbsUIWindow : MonoBehaviour
{
    void Awake()
    {
        OnAwake();
    }

    void OnEnable()
    {
        OnMonoEnable();
    }

    void OnDisable()
    {
        OnMonoDisable();
    }

    void Update()
    {
        OnMonoUpdate();
    }

    public virtual void OnAwake()
    {
    }

    public virtual void OnMonoEnable()
    {
    }

    public virtual void OnMonoDisable()
    {
    }

    public virtual void OnMonoUpdate()
    {
    }
}
