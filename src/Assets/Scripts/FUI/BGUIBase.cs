/*
 * Keeps the root transform passed at initialization and assigns the panel to the bottom canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGUIBase : UIBase
{
    public Transform Tran_UIRoot;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Tran_UIRoot = uiRoot;
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Bottom;
    }
}
