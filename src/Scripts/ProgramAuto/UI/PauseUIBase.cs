/*
 * Finds the Continue and Quit buttons as direct children of the root for PauseUI to wire, and
 * assigns the panel to the Top canvas.
 */
using UnityEngine;
using UnityEngine.UI;
//脚本工具生成的代码，不要手动修改
public class PauseUIBase:UIBase
{
	public Transform Tran_UIRoot;
	public UIButton Btn_Continue;
	public UIButton Btn_Quit;

	protected override void OnInitialize(Transform uiRoot)
	{
		base.OnInitialize(uiRoot);
		Tran_UIRoot = uiRoot;
		Btn_Continue = Tran_UIRoot.Find("Continue").GetComponent<UIButton>();
		Btn_Quit = Tran_UIRoot.Find("Quit").GetComponent<UIButton>();
	}

	public override EUICanvas GetUICanvas()
	{
		return EUICanvas.Top;
	}
}
