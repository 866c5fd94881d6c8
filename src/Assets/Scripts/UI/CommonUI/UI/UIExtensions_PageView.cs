/*
 * Makes a horizontal ScrollRect snap to whole pages, one per child of content. InitCom sizes
 * content to one viewport width per child and records each page's normalized scroll position. On
 * release, OnEndDrag picks the nearest recorded position and SetMoveTarget starts an eased move
 * that Update advances each frame until it arrives. OnDrag, OnDragEnd and OnPageChange let callers
 * react to drag start, the move being mostly done, and a changed page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[AddComponentMenu("Layout/Extensions/PageView")]
[RequireComponent(typeof(ScrollRect))]
public class UIExtensions_PageView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    #region in inspector
    public RectTransform content;

    #endregion
    private int _currentPage = -1;
    /// <summary>
    /// Assigning the page animates to it rather than jumping; GoToPage jumps instantly.
    /// </summary>
    public int CurrentPage { get { return _currentPage; } set { GoToPageBySmooting(value); } }
    public int MaxIndex { get { return _boundaryData.Count - 1; } }
    public float _smooting = 4;
    public float _sensitivity = 0;

    #region Event

    public Action<int> OnPageChange;
    public Action OnDrag;
    public Action OnDragEnd;
    #endregion

    private List<float> _boundaryData = new List<float>();
    private ScrollRect _scrollRect;
    private float _beginPos;
    private bool _stopMove = true;
    private bool _isDraging;
    private bool _isDisplay;
    private float _startTime;
    private float _targetPos;

    public void Awake()
    {
        InitCom();
    }

    public void InitCom()
    {
        _boundaryData.Clear();
        if (content == null)
        {
            Debug.LogError("content == null");
            return;
        }

        int childCount = content.transform.childCount;
        if (childCount == 0)
        {
            Debug.LogError("childCount == 0");
            return;
        }

        _scrollRect = transform.GetComponent<ScrollRect>();
        RectTransform rect = GetComponent<RectTransform>();
        float width = childCount * rect.rect.width;
        content.sizeDelta = new Vector2(width, rect.rect.height);
        float totalWidth = content.rect.width - rect.rect.width;

        for (int i = 0; i < childCount; i++)
        {
            // Page i's normalized position: with 4 pages and a 500-wide viewport, content is 2000
            // wide, the range is 1500, and the positions are 0, 0.333, 0.667 and 1.
            _boundaryData.Add(totalWidth > 0 ? rect.rect.width * i / totalWidth : 0);
        }
    }

    private void Update()
    {
        // Eased movement runs only after a target is set and while the user is not dragging.
        if (!_isDraging && !_stopMove)
        {
            MoveToTarget();
        }
    }

    /// <summary>
    /// 平滑过去，有逐帧过程
    /// </summary>
    /// <param name="index"></param>
    public void GoToPageBySmooting(int index)
    {
        if (index >= 0 && index < _boundaryData.Count)
        {
            // A programmatic smooth move raises OnDrag too, the same as a user drag start.
            if (OnDrag != null)
                OnDrag();
            SetCurrentPageIndex(index);
            SetMoveTarget(index);
        }
        else
        {
            Debug.LogWarning("页码不存在");
        }
    }

    /// <summary>
    /// 马上过去
    /// </summary>
    public void GoToPage(int index)
    {
        if (index >= 0 && index < _boundaryData.Count)
        {
            _scrollRect.horizontalNormalizedPosition = _boundaryData[index];
            SetCurrentPageIndex(index);
        }
        else
        {
            Debug.LogWarning("页码不存在");
        }
    }

    private void SetCurrentPageIndex(int index)
    {
        if (_currentPage != index)
        {
            _currentPage = index;

            if (OnPageChange != null)
                OnPageChange(index);
        }
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        _isDraging = true;
        // The start position is kept so OnEndDrag can measure how far the drag went.
        _beginPos = _scrollRect.horizontalNormalizedPosition;

        if (OnDrag != null)
            OnDrag();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        //求出posD

        float currentPos = _scrollRect.horizontalNormalizedPosition;
        // 一个定义的灵敏度
        currentPos += (currentPos - _beginPos) * _sensitivity;
        // After the drag distance is scaled by _sensitivity (a 0.1 drag with sensitivity 0.5 adds
        // 0.05), the position is clamped to 0..1.
        currentPos = (currentPos < 1) ? currentPos : 1;
        currentPos = (currentPos > 0) ? currentPos : 0;
        // 和定义的Boundary比较，在两数之间的替换为序号
        int index = 0;
        // Picks the boundary nearest the release position; on a tie the lower page wins.
        float offset = Mathf.Abs(_boundaryData[index] - currentPos);
        for (int i = 1; i < _boundaryData.Count; i++)
        {
            float temp = Mathf.Abs(_boundaryData[i] - currentPos);
            if (temp < offset)
            {
                index = i;
                offset = temp;
            }
        }

        //判断currentPage是否切页
        SetCurrentPageIndex(index);

        // 跳到指定序号
        SetMoveTarget(index);
    }

    public void SetMoveTarget(int index)
    {
        _targetPos = _boundaryData[index];
        _isDraging = false;
        // Resetting the timer restarts the easing, and clearing _isDisplay lets OnDragEnd fire
        // once for this move.
        _startTime = 0;
        _stopMove = false;
        _isDisplay = false;
    }

    public void MoveToTarget()
    {
        _startTime += Time.deltaTime;
        // t grows with elapsed time: with _smooting 4, OnDragEnd fires after 0.1 s (t 0.4) and
        // movement stops after 0.25 s, when Lerp with t 1 lands exactly on the target.
        float t = _startTime * _smooting;
        _scrollRect.horizontalNormalizedPosition = Mathf.Lerp(_scrollRect.horizontalNormalizedPosition, _targetPos, t);

        if (t >= 0.4 && !_isDisplay)
        {
            _isDisplay = true;
            if (OnDragEnd != null)
                OnDragEnd();
        }

        if (t >= 1)
        {
            _stopMove = true;
        }
    }
}
