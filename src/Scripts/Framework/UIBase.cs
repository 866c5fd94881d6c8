using System;
using System.Collections.Generic;
using UnityEngine;

// Base of the UI pages. UIManager creates a page by its class name, gives it its prefab root once,
// then shows and closes it through the internal entry points below.
public class UIBase : IObserver
{
    internal void InitializeUI(Transform uiRoot)
    {
        OnInitialize(uiRoot);
    }

    internal void ShowUI(object[] paras)
    {
        OnShow(paras);
        DoShowAnimation();
    }

    internal void CloseUI(Action callback)
    {
        DoCloseAnimation(callback);
    }

    internal void ClosedUI()
    {
        OnClose();
    }

    protected virtual void OnInitialize(Transform uiRoot)
    {
    }

    protected virtual void OnShow(params object[] paras)
    {
    }

    protected virtual void OnClose()
    {
    }

    protected virtual void OnDestory()
    {
    }

    protected virtual void DoShowAnimation()
    {
    }

    // Pages with a close tween call this when the tween completes.
    protected virtual void DoCloseAnimation(Action callback)
    {
        if (callback != null)
        {
            callback();
        }
    }

    public virtual EUICanvas GetUICanvas()
    {
        return EUICanvas.Middle;
    }

    public virtual List<uint> NotificationRegister()
    {
        return null;
    }

    public virtual void NotificationHandle(uint msgID, params object[] content)
    {
    }

    public virtual void OnRegister()
    {
    }

    public virtual void OnRemove()
    {
    }
}
