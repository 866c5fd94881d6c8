/*
 * Virtualizes a ScrollRect list: only the data indices within viewCount lines, starting at the
 * first visible line, have live item objects, and items scrolled out are deactivated and queued
 * for reuse. Init sizes content for the data count and binds the first window. After that, each
 * scroll event recomputes the first visible line from content's anchored position. When that line
 * changes, SetUpdateRectItem collects items outside the new window and creates or reuses items for
 * the missing indices. Callers fill and clear item visuals through UpdateItem, UpdateItem2 and
 * CollectItem, and cells are laid out from content's top-left corner.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UIDynamic : MonoBehaviour
{
    /// <summary>
    /// 排列方式
    /// </summary>
    public enum Arrangement
    {
        Horizontal = 0, //水平排列
        Vertical    //垂直排列
    }
    /// <summary>
    /// 刷新数据回调
    /// </summary>
    public UnityAction<GameObject, int> UpdateItem;
    /// <summary>
    /// Same as UpdateItem plus the item's ItemIndex, a number assigned once when the object is
    /// instantiated and kept when the object is reused for other data.
    /// </summary>
    public UnityAction<GameObject, int, int> UpdateItem2;
    /// <summary>
    /// 回收数据回调
    /// </summary>
    public UnityAction<GameObject, int> CollectItem;
    
    /// <summary>
    /// 方向类型选择（围绕这个方向显示）
    /// </summary>
    public Arrangement arrangement;
    /// <summary>
    /// horizontal： 每列数量<br />
    /// vertical： 每行数量
    /// </summary>
    [Tooltip("horizontal： 每列数量\nvertical： 每行数量")]
    public int maxPerLine = 1;
    /// <summary>
    /// 容器的width = widthSpace * (个数 - 1) + cellWidth * 个数
    /// </summary>
    [Tooltip("容器的width = widthSpace * (个数 - 1) + cellWidth * 个数")]
    public float cellWidth = 200;
    /// <summary>
    /// 容器的height = cellHeight * (个数 - 1) + cellHeight * 个数
    /// </summary>
    [Tooltip("容器的height = cellHeight * (个数 - 1) + cellHeight * 个数")]
    public float cellHeight = 200;
    /// <summary>
    /// 单元格的间隔width
    /// </summary>
    public float widthSpace = 0f;
    /// <summary>
    /// 单元格的间隔height
    /// </summary>
    public float hegithSpace = 0f; 
    /// <summary>
    /// horizontal:每行可视范围内的物体数量<br />
    /// vertical:每列可视范围内的物体数量
    /// </summary>
    [Tooltip("horizontal:每行可视范围内的物体数量\nvertical:每列可视范围内的物体数量")]
    public int viewCount = 5;
    /// <summary>
    /// UGUI的ScrollRect组件
    /// </summary>
    public ScrollRect scrollRect;
    /// <summary>
    /// 物体的父物体
    /// </summary>
    public RectTransform content;
    /// <summary>
    /// 物体的克隆对象
    /// </summary>
    public GameObject goItemPrefab;        

    /// <summary>
    /// 数据数量
    /// </summary>
    private int dataCount;
    /// <summary>
    /// 当前列表的滚定条对应的数据索引从从好个开始
    /// </summary>
    private int curScrollPerLineIndex = -1;

    /// <summary>
    /// Items currently bound to data; the list is unordered, so lookups by data index scan it
    /// linearly.
    /// </summary>
    private List<UIDynamicItem> listItem = new List<UIDynamicItem>();
    public List<UIDynamicItem> useList => listItem;
    
    /// <summary>
    /// content的长度 - 容器的长度
    /// </summary>
    public float MaxAnchorPos { get; private set; }
    /// <summary>
    /// Deactivated items waiting for reuse; CreateItem takes from here before instantiating a new
    /// object.
    /// </summary>
    private Queue<UIDynamicItem> unUseItem = new Queue<UIDynamicItem>();

    private void Awake()
    {
        // Any scroll change may shift the first visible line, so the window is rechecked on every
        // value change.
        scrollRect.onValueChanged.AddListener(OnValueChanged);
        //预制体位置一直为可视区域之外
        if (goItemPrefab != null && goItemPrefab.transform.IsChildOf(this.transform))
        {
            // Index -1 lands outside the cell area: with Vertical and maxPerLine 1, C# integer
            // division gives x 0 and y +(cellHeight + hegithSpace), one cell above content's
            // origin.
            goItemPrefab.transform.localPosition = GetLocalPositionByIndex(-1);
        }
    }

    private RectTransform _scrollRectTrans;
    public RectTransform scrollRectTrans
    {
        get
        {
            // Cached on first access; its size is the viewport size used for content sizing and
            // jumping.
            if (_scrollRectTrans == null)
            {
                _scrollRectTrans = scrollRect.GetComponent<RectTransform>();
            }

            return _scrollRectTrans;
        }
    }

    private void PrintErrorInfo()
    {
        if (scrollRect == null)
        {
            Debug.LogError("动态容器UIDynamic:ScrollRect == null");
        }

        if (content == null)
        {
            Debug.LogError("动态容器UIDynamic:content == null");
        }

        if (goItemPrefab == null)
        {
            Debug.LogError("动态容器UIDynamic:goItemPrefab == null");
        }
    }
    /// <summary>
    /// 第一次调用<br />
    /// 调用后 dataCount != 0有效
    /// </summary>
    /// <param name="dataCount"></param>
    public void Init(int dataCount)
    {
        // Without all three references nothing can be laid out, so Init logs which ones are
        // missing and stops.
        if (scrollRect == null || content == null || goItemPrefab == null)
        {
            Debug.LogError("异常:请检测<" + this.gameObject.name + ">对象上UIWarpContent对应ScrollRect、Content、GoItemPrefab 是否存在值....");
            PrintErrorInfo();
            return;
        }

        // curScrollPerLineIndex stays -1 until the first binding, which is how the first call is
        // recognised.
        if (curScrollPerLineIndex == -1)
        {//第一次加载
            this.dataCount = dataCount;
            SetUpdateContentSize();
            SetUpdateRectItem(0);
        }
        else if (dataCount < this.dataCount)
        {//数量 < 之前的数量 初始化view数量  如删除物品后的刷新
            this.dataCount = dataCount;
            SetUpdateContentSize();
            // Shrinking may have pulled content back in SetUpdateContentSize, so the first visible
            // line is recomputed rather than reusing the stored one. forceUpdate rebinds every
            // remaining item, since its data may have changed.
            SetUpdateRectItem(GetCurScrollPerLineIndex(), true);
        }
        else
        {//重新加载
            this.dataCount = dataCount;
            SetUpdateContentSize();
            // A same or larger count keeps the current line and rebinds all visible items.
            SetUpdateRectItem(curScrollPerLineIndex, true);
        }
    }
    
    public void JumpToIndex(int index)
    {
        float targetValue = 0f;
        index /= maxPerLine;
        if (arrangement == Arrangement.Horizontal)
        {
            targetValue = (scrollRectTrans.sizeDelta.x/2)-(index*(cellWidth+widthSpace)+0.5f*cellWidth);
            targetValue = Mathf.Clamp01(targetValue/MaxAnchorPos);
            scrollRect.horizontalNormalizedPosition = targetValue;
        }
        else
        {
            targetValue = index * (cellHeight + hegithSpace) + 0.5f * cellHeight - scrollRectTrans.sizeDelta.y/2;
            targetValue = Mathf.Clamp01(targetValue/MaxAnchorPos);
            // The content offset from the top is normalized and clamped, then inverted because a
            // vertical normalized position of 1 is the top of the list.
            scrollRect.verticalNormalizedPosition =1-targetValue;
        }
    }

    /// <summary>
    /// 让对应索引平滑出现在可见区域
    /// </summary>
    /// <param name="index"></param>
    public void SetIndexInSightSmoothly(int index,float duration,Action<GameObject> callback = null)
    {
        // The animation component is found or added once and cached; Init runs only on a component
        // added here.
        if (_dynamicAnim == null)
        {
            _dynamicAnim = GetComponent<UIDynamicAnim>();
            if (_dynamicAnim == null)
            {
                _dynamicAnim = gameObject.AddComponent<UIDynamicAnim>();
                _dynamicAnim.Init();
            }
        }

        _dynamicAnim.SetIndexInSightSmoothly(index,duration,()=>
        {
            // The callback fires only if the target index has a bound item when the animation
            // finishes.
            if (callback != null && IsExistDataByDataIndex(index, out var item))
            {
                callback(item.gameObject);
            }
        });
    }

    #region Value Change
    /// <summary>
    /// 滑动事件回调
    /// </summary>
    /// <param name="vt2"></param>
    private void OnValueChanged(Vector2 vt2)
    {
        int curIndex = GetCurScrollPerLineIndex();
        // Rebinding happens only when the first visible line changes, not on every scroll step.
        if (curIndex == curScrollPerLineIndex)
        {
            return;
        }

        SetUpdateRectItem(curIndex);
    }

    /// <summary>
    /// 更新物体
    /// </summary>
    /// <param name="scrollPerLineIndex"></param>
    private void SetUpdateRectItem(int scrollPerLineIndex, bool forceUpdate = false)
    {
        curScrollPerLineIndex = scrollPerLineIndex;

        //这一列的数据开始结束索引
        int minDataIndex = curScrollPerLineIndex * maxPerLine;
        int maxDataIndex = (curScrollPerLineIndex + viewCount) * maxPerLine;
        maxDataIndex = Mathf.Min(maxDataIndex, dataCount);

        // Iterates backwards because CollectOne removes the item from listItem during the loop.
        for (int i = listItem.Count - 1; i >= 0; i--)
        {
            UIDynamicItem item = listItem[i];
            int dataIndex = item.DataIndex;
            //删除不在如范围内的物体
            if (dataIndex < minDataIndex || dataIndex >= maxDataIndex)
            {
                CollectOne(item);
            }
        }

        UIDynamicItem item2 = null;
        for (int i = minDataIndex; i < maxDataIndex; i++)
        {
            if(i>=dataCount)
                continue;
            if (IsExistDataByDataIndex(i, out item2))
            {
                //存在的
                if (forceUpdate)
                {
                    // Already-bound items are repositioned and refreshed only on a forced update,
                    // so a plain scroll leaves them untouched.
                    item2.transform.localPosition = GetLocalPositionByIndex(i);
                    CallUpdateItem(item2);
                }
            }
            else
            {
                //增加
                CreateItem(i);
            }
        }
    }

    private void CollectOne(UIDynamicItem item)
    {
        item.name = "collectItem";
        listItem.Remove(item);
        unUseItem.Enqueue(item);
        item.transform.localPosition = CollectPosition;
        item.gameObject.SetActive(false);
        // The collect callback runs before DataIndex is reset to -1, so it still receives the
        // index the item was showing.
        CallCollectItem(item);
        item.DataIndex = -1;
    }

    /// <summary>
    /// One cell left and one cell up from content's origin, outside the area cells occupy.
    /// </summary>
    private Vector3 CollectPosition => new Vector3(-cellWidth - widthSpace, cellHeight + hegithSpace);
    
    /// <summary>
    /// 根据下标设置位置
    /// </summary>
    /// <param name="index"></param>
    private Vector3 GetLocalPositionByIndex(int index)
    {
        float x = 0, y = 0, z = 0;
        //1转换
        switch (this.arrangement)
        {
            case Arrangement.Horizontal: //水平的                   
                // Horizontal fills each column top to bottom before moving right: with maxPerLine
                // 3, index 7 is column 2, row 1.
                x = (index / maxPerLine) * (cellWidth + widthSpace);
                y = -(index % maxPerLine) * (cellHeight + hegithSpace);
                z = 0;
                break;
            case Arrangement.Vertical: //垂直
                // Vertical fills each row left to right before moving down: with maxPerLine 3,
                // index 7 sits one cell pitch right and two cell pitches down.
                x = (index % maxPerLine) * (cellWidth + widthSpace);
                y = -(index / maxPerLine) * (cellHeight + hegithSpace);
                z = 0;
                break;
            default:
                break;
        }

        return new Vector3(x, y, z);
    }
    #endregion

    /// <summary>
    /// 创建物体
    /// </summary>
    /// <param name="dataIndex"></param>
    private void CreateItem(int dataIndex)
    {
        UIDynamicItem item;
        // Pooled items keep their ItemIndex; only newly instantiated ones take the next counter
        // value.
        if (unUseItem.Count > 0)
        {
            item = unUseItem.Dequeue();
        }
        else
        {
            item = AddChild(goItemPrefab, content).AddComponent<UIDynamicItem>();
            item.ItemIndex =_itemIndex++;
        }

        item.DataIndex = dataIndex;
        item.transform.localPosition = GetLocalPositionByIndex(item.DataIndex);
        // Zero-padded name, such as 00007 for data index 7.
        item.name = dataIndex.ToString("D5");
        item.gameObject.SetActive(true);
        listItem.Add(item);

        CallUpdateItem(item);
    }

    /// <summary>
    /// 回调
    /// </summary>
    /// <param name="item"></param>
    private void CallUpdateItem(UIDynamicItem item)
    {
        UpdateItem?.Invoke(item.gameObject, item.DataIndex);
        UpdateItem2?.Invoke(item.gameObject, item.DataIndex,item.ItemIndex);
    }

    private void CallCollectItem(UIDynamicItem item)
    {
        CollectItem?.Invoke(item.gameObject, item.DataIndex);
    }

    /// <summary>
    /// Next ItemIndex to hand out; it only increases, once per instantiated item.
    /// </summary>
    private int _itemIndex;
    /// <summary>
    /// 是否存在
    /// </summary>
    /// <param name="dataIndex"></param>
    /// <returns></returns>
    private bool IsExistDataByDataIndex(int dataIndex, out UIDynamicItem item)
    {
        item = null;
        if (listItem == null || listItem.Count <= 0)
            return false;
        
        for (int i = 0; i < listItem.Count; i++)
        {
            if (listItem[i].DataIndex == dataIndex)
            {
                item = listItem[i];
                return true;
            }
        }
        
        return false;
    }
    /// <summary>
    /// 获取下标
    /// </summary>
    /// <returns></returns>
    public int GetCurScrollPerLineIndex()
    {
        //水平时 MaxAnchorPos 是负值
        int result = 0;
        switch (this.arrangement)
        {
            case Arrangement.Horizontal: //水平的  
                // Horizontal scrolling moves content left, so anchored x runs from 0 down to
                // MaxAnchorPos. Its magnitude divided by the column pitch gives the first visible
                // column, e.g. x -450 with pitch 200 gives column 2.
                result = Mathf.FloorToInt(Mathf.Abs(Mathf.Clamp(content.anchoredPosition.x, MaxAnchorPos, 0)) / (cellWidth + widthSpace));
                break;
            case Arrangement.Vertical:   //垂直的
                // Vertical anchored y runs from 0 up to MaxAnchorPos as content scrolls up.
                result = Mathf.FloorToInt(Mathf.Clamp(content.anchoredPosition.y, 0, MaxAnchorPos) / (cellHeight + hegithSpace));
                break;
            default:
                break;
        }
        return result;

    }
    /// <summary>
    /// 设置contentSize、MaxAnchorPos
    /// </summary>
    private void SetUpdateContentSize()
    {
        // Number of lines, rounded up: 10 items with maxPerLine 3 need 4 lines.
        int max = Mathf.CeilToInt(dataCount / (float)maxPerLine);
        switch (this.arrangement)
        {
            case Arrangement.Horizontal: //水平的 计算长度
                //刷新ContentSize.x
                Vector2 lastSize = content.sizeDelta;
                // Content width is every column plus the gaps between them, e.g. 4 columns give 4
                // * cellWidth + 3 * widthSpace.
                content.sizeDelta = new Vector2(cellWidth * max + widthSpace * Mathf.Max(max - 1, 0), content.sizeDelta.y);
                // minX is how far content can scroll left. MaxAnchorPos below stores the same
                // distance as a negative value, or 0 when content fits.
                float minX = Mathf.Max(content.sizeDelta.x - scrollRectTrans.sizeDelta.x, 0);
                // When content shrank, the anchored position is pulled back so it does not point
                // past the new end of the content.
                if (content.sizeDelta.x < lastSize.x)
                {
                    if (content.anchoredPosition.x < -minX)
                    {
                        content.anchoredPosition = new Vector2(-minX, content.anchoredPosition.y);
                    }
                }

                //获取最大偏移值
                MaxAnchorPos = Mathf.Min(0, scrollRectTrans.sizeDelta.x - content.sizeDelta.x);
                break;
            case Arrangement.Vertical:   //垂直的 计算宽度
                Vector2 sizeD = content.sizeDelta;
                content.sizeDelta = new Vector2(content.sizeDelta.x, cellHeight * max + hegithSpace * Mathf.Max(max - 1, 0));
                float maxY = Mathf.Max(content.sizeDelta.y - scrollRectTrans.sizeDelta.y, 0);
                // Same pullback on the vertical axis; MaxAnchorPos is then the positive scroll
                // range, or 0 when content fits.
                if (content.sizeDelta.y < sizeD.y)
                {
                    if (content.anchoredPosition.y > maxY)
                    {
                        content.anchoredPosition = new Vector2(content.anchoredPosition.x, maxY);
                    }
                }

                //获取最大偏移值
                MaxAnchorPos = Mathf.Max(0, content.sizeDelta.y - scrollRectTrans.sizeDelta.y);
                break;
        }
    }

    /// <summary>
    /// 增加子对象
    /// </summary>
    /// <param name="goPrefab"></param>
    /// <returns></returns>
    private GameObject AddChild(GameObject goPrefab, Transform parent)
    {
        if (goPrefab == null || parent == null)
        {
            Debug.LogError("异常。UIWarpContent.cs addChild(goPrefab = null  || parent = null)");
            return null;
        }

        GameObject go = Instantiate(goPrefab);
        // The clone takes the parent's layer and is parented without keeping its world position.
        // Its pivot is set to top-left so that GetLocalPositionByIndex places its top-left corner.
        go.layer = parent.gameObject.layer;
        go.transform.SetParent(parent, false);
        (go.transform as RectTransform).pivot = new Vector2(0, 1);
        return go;
    }

    private UIDynamicAnim _dynamicAnim;
    private void OnDestroy()
    {
        // Unsubscribes from the scroll event and drops references and item lists when the
        // component is destroyed.
        scrollRect.onValueChanged.RemoveListener(OnValueChanged);
        scrollRect = null;
        content = null;
        goItemPrefab = null;
        UpdateItem = null;
        listItem.Clear();
        unUseItem.Clear();

        listItem = null;
        unUseItem = null;
    }

    #region Editor
    [ContextMenu("SortChild")]
    void SortChild()
    {
        //pivot设置为左上角
        content.pivot = new Vector2(0, 1);
        // Stretches content over its parent with a top-left pivot before the children are laid
        // out.
        content.anchorMin = Vector2.zero;
        content.anchorMax = Vector2.one;


        // Editor helper: lays out this object's own children as if each child were one data item,
        // in child order.
        dataCount = transform.childCount;
        SetUpdateContentSize();

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = GetLocalPositionByIndex(i);
        }
    }
    #endregion
}
