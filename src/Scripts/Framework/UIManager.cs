/*
 * Builds each page once, on its first show, and keeps it in _pages under its name for reuse.
 * Building loads the prefab, makes the page object by reflection from the type of the same name,
 * parents it under the layer that page reports and initializes it. Showing marks it Open, brings
 * it to the front and registers it with MessageCenter. Closing only starts the page's own CloseUI.
 * The object is hidden and unregistered in that call's callback, and only if no show came in
 * between.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

// Opens and closes the UI pages by name: prefab Prefabs/UI/<name>, page class <name>, the page object
// at UIRoot/<Bottom|Middle|Top>/<name>. A page is open while its object is active; closed pages are kept.
public class UIManager : Singleton<UIManager>
{
    private enum EPageState
    {
        Closed,
        Open,
        /// <summary>
        /// Held from the start of CloseGameUI until the page's CloseUI callback runs; a ShowGameUI
        /// in that window sets Open, so the callback leaves the page up.
        /// </summary>
        Closing
    }

    private class Page
    {
        public UIBase UI;
        public GameObject Root;
        public EPageState State;
    }

    /// <summary>
    /// Keyed by page name; entries are never removed, so a closed page keeps its object and UIBase.
    /// </summary>
    private Dictionary<string, Page> _pages = new Dictionary<string, Page>();
    private Transform _uiRoot;
    private Camera _uiCamera;

    public Camera UICamera
    {
        get
        {
            if (_uiCamera == null)
            {
                // Transform.Find gives null when UIRoot has no child named UICamera, and
                // GetComponent on that null then throws a NullReferenceException.
                _uiCamera = UIRoot.Find("UICamera").GetComponent<Camera>();
            }
            return _uiCamera;
        }
    }

    private Transform UIRoot
    {
        get
        {
            if (_uiRoot == null)
            {
                _uiRoot = GameObject.Find("UIRoot").transform;
            }
            return _uiRoot;
        }
    }

    public void ShowGameUI(string name, params object[] paras)
    {
        Page page;
        // Only the first show of a name builds the page; later shows reuse the cached object and
        // UIBase.
        if (!_pages.TryGetValue(name, out page))
        {
            page = CreatePage(name);
            _pages[name] = page;
        }

        page.State = EPageState.Open;
        page.Root.SetActive(true);
        // Last sibling is drawn on top, so the page just shown covers the others in its layer.
        page.Root.transform.SetAsLastSibling();
        MessageCenter.Instance.RegisterObserver(page.UI);
        page.UI.ShowUI(paras);
    }

    // Closing a page that is not open does nothing (the callback is not called).
    public void CloseGameUI(string name, Action callback = null)
    {
        Page page;
        if (!_pages.TryGetValue(name, out page) || page.State != EPageState.Open)
        {
            return;
        }

        // Marked before CloseUI so that IsOpen is false and a second CloseGameUI returns at once
        // while the close runs.
        page.State = EPageState.Closing;
        page.UI.CloseUI(() =>
        {
            // shown again while its close tween ran: it stays open
            if (page.State == EPageState.Closing)
            {
                page.State = EPageState.Closed;
                page.Root.SetActive(false);
                page.UI.ClosedUI();
                MessageCenter.Instance.RemoveObserver(page.UI);
            }
            if (callback != null)
            {
                callback();
            }
        });
    }

    internal bool IsOpen(string name)
    {
        Page page;
        // False for a page that is still closing, even though its object is still active.
        return _pages.TryGetValue(name, out page) && page.State == EPageState.Open;
    }

    private Page CreatePage(string name)
    {
        GameObject root = Object.Instantiate<GameObject>(ResourceManager.Instance.LoadUI(name));
        root.name = name;
        // GetType with true throws when UIManager's assembly has no type of that exact name.
        // CreateInstance needs a public parameterless constructor, and the cast throws if the type
        // is not a UIBase.
        UIBase ui = (UIBase)Activator.CreateInstance(typeof(UIManager).Assembly.GetType(name, true));
        // The layer name comes from GetUICanvas().ToString(), so it must match a child of UIRoot
        // by name.
        root.transform.SetParent(UIRoot.Find(ui.GetUICanvas().ToString()), false);
        ui.InitializeUI(root.transform);
        return new Page { UI = ui, Root = root, State = EPageState.Closed };
    }
}
