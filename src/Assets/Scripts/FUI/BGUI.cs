/*
 * Concrete background panel that adds nothing beyond its base class's initialization.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGUI : BGUIBase
{
    public const string NAME = "BGUI";
    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
    }
}
