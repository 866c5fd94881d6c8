/*
 * Fades a whole panel through a CanvasGroup on its root: 0 to 1 over 0.5 s on show, back to 0 on
 * close, then base close runs with the callback.
 */
using UnityEngine;
using DG.Tweening;
using System;


public class UICommonAnimation : UIBase
{
    protected CanvasGroup uiCanvas;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);

        uiCanvas = uiRoot.gameObject.AddComponent<CanvasGroup>();
    }


    protected override void DoShowAnimation()
    {
        uiCanvas.alpha = 0;
        uiCanvas.DOFade(1, 0.5f);
    }

    protected override void DoCloseAnimation(Action callback)
    {
        uiCanvas.DOFade(0, 0.5f).OnComplete(() =>
        {
            base.DoCloseAnimation(callback);
        });
    }
}
