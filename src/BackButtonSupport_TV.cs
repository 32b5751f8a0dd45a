using System;
using System.Collections.Generic;

/// <summary>
/// The TV remote's Menu button as a back key: it runs the handler added last, while enabled.
/// </summary>
public class BackButtonSupport_TV : Singleton<BackButtonSupport_TV>
{
    private readonly List<Action> handlers = new List<Action>();

    private bool isEnabled = true;

    private void OnEnable()
    {
        AppleRemoteController.OnButtonClick += OnAppleRemoteButtonClick;
    }

    private void OnDisable()
    {
        AppleRemoteController.OnButtonClick -= OnAppleRemoteButtonClick;
    }

    public void Add(Action handler)
    {
        handlers.Add(handler);
    }

    /// <summary>
    /// Removes the latest registration of the handler if it was added twice.
    /// </summary>
    public void Remove(Action handler)
    {
        int index = handlers.LastIndexOf(handler);
        if (index >= 0)
        {
            handlers.RemoveAt(index);
        }
    }

    public void Clear()
    {
        handlers.Clear();
    }

    public void Enable()
    {
        isEnabled = true;
    }

    public void Disable()
    {
        isEnabled = false;
    }

    private void OnAppleRemoteButtonClick(AppleRemoteController.Buttons button)
    {
        if (button == AppleRemoteController.Buttons.Menu && isEnabled && handlers.Count > 0)
        {
            handlers[handlers.Count - 1]();
        }
    }
}
