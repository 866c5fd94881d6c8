/*
 * Opens and closes a panel like an eye: the BG strip grows vertically while the Center group fades
 * in, reversing on close before the base close runs.
 */
using UnityEngine;
using DG.Tweening;
using System;


public class UIComAnimEye : UIBase
{
    protected CanvasGroup centerGroup;
    protected Transform Trans_BtnBG;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Trans_BtnBG = uiRoot.Find("BG");
        centerGroup = uiRoot.Find("Center").GetComponent<CanvasGroup>();
        // Adds a CanvasGroup to Center when none exists so the fades have a target.
        if (centerGroup == null)
        {
            centerGroup = uiRoot.Find("Center").gameObject.AddComponent<CanvasGroup>();
        }
    }


    protected override void DoShowAnimation()
    {
        base.DoShowAnimation();
        Trans_BtnBG.localScale = new Vector3(1, 0, 1);
        Trans_BtnBG.DOScaleY(1f, 0.3f).SetEase(Ease.OutCirc);
        centerGroup.alpha = 0;
        // The 0.3 s delay starts the fade once the BG scale finishes.
        centerGroup.DOFade(1, 0.2f).SetDelay(0.3f);
    }

    protected override void DoCloseAnimation(Action callback)
    {
        Trans_BtnBG.DOScaleY(0f, 0.3f).SetEase(Ease.OutCirc).SetDelay(0.2f).OnComplete(() =>
        {
            base.DoCloseAnimation(callback);
        });
        centerGroup.DOFade(0, 0.2f);
    }
}
