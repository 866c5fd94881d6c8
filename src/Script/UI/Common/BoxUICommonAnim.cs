/*
 * Animates a centred popup window. On show, the "Page" child grows from scale 0 to 1. On close, it
 * shrinks back to 0. Each tween takes 0.3 seconds with a back ease that overshoots.
 */
using UnityEngine;
using DG.Tweening;
using System;


/*居中窗口的动效*/
public class BoxUICommonAnim : UIBase
{
    public Transform trans_root;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        // OnInitialize must have run before either animation, because both tween this transform.
        trans_root = uiRoot.Find("Page");
    }

    protected override void DoShowAnimation()
    {
        base.DoShowAnimation();
        // The scale is reset to zero before the tween, so every show starts from nothing even if
        // the last close was interrupted.
        trans_root.transform.localScale = Vector3.zero;
        trans_root.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
    }


    protected override void DoCloseAnimation(Action callback)
    {
        trans_root.transform.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(()=> 
        {
            // The base close, and with it the callback, runs only after the shrink finishes.
            base.DoCloseAnimation(callback);
        });
    }
}
