/*
 * Smoothly scrolls a UIDynamic list so that a given data index comes into view, using DOTween to
 * animate the scroll rect's normalized position. A callback is scheduled through Scheduler to fire
 * after the animation duration and is cancelled when the component is disabled.
 */
using DG.Tweening;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(UIDynamic))]
public class UIDynamicAnim:MonoBehaviour
{
    public UIDynamic UIDynamicComp;
    private System.Action _callback;
    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        if (UIDynamicComp == null)
        {
            UIDynamicComp = base.GetComponent<UIDynamic>();
        }
    }

    public void OnDisable()
    {
        Scheduler.Instance.RemoveTimer(HandleCallback);
    }

    public void HandleCallback()
    {
        _callback?.Invoke();
    }
    /// <summary>
    /// 让对应索引平滑出现在可见区域
    /// </summary>
    /// <param name="index"></param>
    public void SetIndexInSightSmoothly(int index,float duration,System.Action callback)
    {
        _callback = callback;
        // Removing first leaves only the latest request's callback timer pending; it is scheduled
        // before the visibility check, so it still fires when no scroll happens.
        Scheduler.Instance.RemoveTimer(HandleCallback);
        Scheduler.Instance.AddTimer(duration, false, HandleCallback);
       
        int curDataIdx = UIDynamicComp.GetCurScrollPerLineIndex();
        int targetDataIdx = Mathf.CeilToInt(index / UIDynamicComp.maxPerLine);
        float itemSize = UIDynamicComp.cellHeight + UIDynamicComp.hegithSpace;
        float scrollRectSize =UIDynamicComp. scrollRectTrans.sizeDelta.y;
        if (UIDynamicComp.arrangement == UIDynamic.Arrangement.Horizontal)
        {
            itemSize = UIDynamicComp.cellWidth + UIDynamicComp.widthSpace;
            scrollRectSize = UIDynamicComp.scrollRectTrans.sizeDelta.x;
        }
        // Number of whole lines that fit in the viewport, e.g. 400 / (100 + 10) gives 3.
        int viewCount = Mathf.FloorToInt(scrollRectSize / itemSize);
        //当前正在显示的数据
        var minInTheSight =  curDataIdx+ 1;
        var maxInTheSight = curDataIdx + viewCount;
        //目标下标已经显示，则不需要滚动视角
        if (targetDataIdx >= minInTheSight && targetDataIdx <= maxInTheSight)
        {
            return;
        }
        Tweener tweener = null;
        if (UIDynamicComp.arrangement == UIDynamic.Arrangement.Horizontal)
        {
            if (targetDataIdx <  minInTheSight)
            {
                // Aligns the target line's near edge with the start of the viewport, expressed as
                // a fraction of MaxAnchorPos.
                float endValue = targetDataIdx * itemSize / UIDynamicComp.MaxAnchorPos;
                tweener = UIDynamicComp.scrollRect.DOHorizontalNormalizedPos(1-endValue, duration);
            }
            else if (targetDataIdx > maxInTheSight)
            {
                // Places the target line's far edge at the viewport's edge: with itemSize 110,
                // viewport 400, target 10 and MaxAnchorPos 1000, endValue is (1210 - 400) / 1000 =
                // 0.81, which is tweened to 0.19 because 1 minus the fraction is used.
                float endValue =  ((targetDataIdx + 1) * itemSize - scrollRectSize) / UIDynamicComp.MaxAnchorPos;
                tweener = UIDynamicComp.scrollRect.DOHorizontalNormalizedPos(1-endValue, duration);
            }
        }
        else
        {
            if (targetDataIdx <  minInTheSight)
            {
                float endValue = targetDataIdx * itemSize / UIDynamicComp.MaxAnchorPos;
                tweener = UIDynamicComp.scrollRect.DOVerticalNormalizedPos(1-endValue, duration);
            }
            else if (targetDataIdx > maxInTheSight)
            {
                float endValue = ((targetDataIdx + 1) * itemSize - scrollRectSize) / UIDynamicComp.MaxAnchorPos;
                tweener = UIDynamicComp.scrollRect.DOVerticalNormalizedPos( 1-endValue, duration);
            }
        }
    }
}
