/*
 * Animates one hint message. SetInfo sets the text and sizes the layout element, then scales the
 * item in. When that tween finishes, EndAnimation waits one second, scales the item out,
 * deactivates it and hands it to the callback. Both tweens use unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class HintItem : MonoBehaviour {
    const float MAX_DISPLAY_TIME = 3.0f;

    private bool isUsed;
    private float currentTime;

    public Text Txt_info;

    public LayoutElement layout;

    private Action<HintItem> hideCallBack;

    private Tweener _tweener;

    public void BindCom( )
    {
        Transform tf = transform;
        Txt_info = tf.Find("info").GetComponent<Text>();

        // BindCom runs lazily from SetInfo, the first time Txt_info is still null.
        layout = tf.GetComponent<LayoutElement>();
    }

    public void SetInfo(string info, System.Action<HintItem> callback = null)
    {
        if(Txt_info == null)
        {
            BindCom();
        }

        hideCallBack = callback;

        Txt_info.text = info;
        // The extra 10 units of height act as padding between stacked hints.
        layout.preferredHeight = Txt_info.rectTransform.sizeDelta.y + 10;

        currentTime = Time.time;

        isUsed = true;

        StartAnimation();
    }

    public void StartAnimation()
    {
        // SetUpdate(true) uses unscaled time, so hints still animate when Time.timeScale is 0. The
        // grow takes 0.6 seconds.
        _tweener = transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
            EndAnimation(hideCallBack);
        });
    }

    public void EndAnimation(Action<HintItem> callbcak)
    {
        isUsed = false;

        // 被挤掉时停掉正在播的动画，只回收一次
        _tweener.Kill();
        _tweener = transform.DOScale(Vector3.zero, 0.6f).SetEase(Ease.InBack).OnComplete(()=> {
            gameObject.SetActive(false);

            if (callbcak != null)
            {
                callbcak(this);
            }
        }).SetUpdate(true).SetDelay(1);
    }

}
