/*
 * Holds the data and item indices assigned to one list cell.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIDynamicItem : MonoBehaviour {

    /// <summary>
    /// 保存绑定在该单元格上的数据索引
    /// </summary>
    public int DataIndex;
    public int ItemIndex;
	
}
