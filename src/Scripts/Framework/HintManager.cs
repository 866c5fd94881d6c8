// Toasts: shows the HintUI page if needed and sends it the text.
public class HintManager : Singleton<HintManager>
{
    public void ShowHint(string text)
    {
        if (!UIManager.Instance.IsOpen(HintUI.NAME))
        {
            UIManager.Instance.ShowGameUI(HintUI.NAME);
        }
        MessageCenter.Instance.SendNotification((uint)EUIMessageDefine.eUISend_SettlementUI_Success, text);
    }
}
