/// <summary>
/// Pause panel for a fight, wired after PauseUIBase binds its two buttons: Continue notifies
/// AdController, closes this panel by NAME and unpauses the fight; Quit exits the fight and then
/// notifies AdController.
/// </summary>
public class PauseUI : PauseUIBase
{
    public const string NAME = "PauseUI";

    private void BindingBtnEvent()
    {
        Btn_Continue.onClick.AddListener(this.BtnEvnt_Continue);
        Btn_Quit.onClick.AddListener(this.BtnEvnt_Quit);
    }

    private void BtnEvnt_Continue()
    {
        AdController.Instance.FightPauseUIClose();
        UIManager.Instance.CloseGameUI(PauseUI.NAME);
        FightManager.Instance.PauseGame(false);
    }

    private void BtnEvnt_Quit()
    {
        FightManager.Instance.ExitFight();
        AdController.Instance.QuitFightByPlayerself();
    }

    protected override void OnInitialize(UnityEngine.Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        // Must follow base.OnInitialize, because PauseUIBase assigns Btn_Continue and Btn_Quit
        // there and AddListener would otherwise hit null fields.
        BindingBtnEvent();
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        AdController.Instance.FightPauseUIOpen();
    }
}
