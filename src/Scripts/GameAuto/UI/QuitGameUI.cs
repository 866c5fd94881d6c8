/// <summary>
/// Two-button panel: Continue closes this panel through UIManager by its NAME, Quit calls
/// Main.Instance.QuitGame; both handlers are bound once, after base initialization.
/// </summary>
public class QuitGameUI : QuitGameUIBase
{
    public const string NAME = "QuitGameUI";

    private void BindingBtnEvent()
    {
        Btn_Continue.onClick.AddListener(this.BtnEvnt_Continue);
        Btn_Quit.onClick.AddListener(this.BtnEvnt_Quit);
    }

    private void BtnEvnt_Continue()
    {
        UIManager.Instance.CloseGameUI(QuitGameUI.NAME);
    }

    private void BtnEvnt_Quit()
    {
        Main.Instance.QuitGame();
    }

    protected override void OnInitialize(UnityEngine.Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
    }
}
