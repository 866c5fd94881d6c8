/*
 * Wires a code-entry panel's buttons: both close buttons shut the panel by NAME, and the confirm
 * button sends the typed text to the purchaser manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CDKeyUI : CDKeyUIBase
{
    /// <summary>
    /// The close handlers pass this value to CloseGameUI, so it must match the name the panel is
    /// registered under.
    /// </summary>
    public const string NAME = "CDKeyUI";
    private void BindingBtnEvent()
    {
        Btn_btn_BGClose.onClick.AddListener(BtnEvnt_btn_BGClose);
        Btn_btn_sure.onClick.AddListener(BtnEvnt_btn_sure);
        Btn_btn_close.onClick.AddListener(BtnEvnt_btn_close);
    }

    private void BtnEvnt_btn_BGClose()
    {
        Singleton<UIManager>.Instance.CloseGameUI(NAME);
    }

    private void BtnEvnt_btn_sure()
    {
        // Empty input is ignored, but whitespace-only text is still sent.
        if (Ipt_InputField.text != string.Empty)
        {
            PurchaserManager.instance.UseRedemptionCode(Ipt_InputField.text);
        }
    }

    private void BtnEvnt_btn_close()
    {
        Singleton<UIManager>.Instance.CloseGameUI(NAME);
    }


    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        // Listeners are bound after base initialization so the button fields are already assigned.
        BindingBtnEvent();
    }
}
