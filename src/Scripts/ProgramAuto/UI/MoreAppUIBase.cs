/*
 * Stores the UI root, looks up one button from it, and places this panel on the Middle canvas.
 */
using UnityEngine;
using UnityEngine.UI;
//脚本工具生成的代码，不要手动修改
public class MoreAppUIBase:UIBase
{
	public Transform Tran_UIRoot;
	public UIButton Btn_MoreAppUI;

	protected override void OnInitialize(Transform uiRoot)
	{
		base.OnInitialize(uiRoot);
		Tran_UIRoot = uiRoot;
		Btn_MoreAppUI = Tran_UIRoot.Find("").GetComponent<UIButton>();
	}

	public override EUICanvas GetUICanvas()
	{
		return EUICanvas.Middle;
	}
}
