/// <summary>
/// Shows the rate prompt: Confirm reports a receive pack and opens the app market through
/// InlandSdkTools while the popup stays open, and Later reports a close pack and closes it. Every
/// pack carries CanGetShareGift as its last flag.
/// </summary>
public class RateUI : RateUIBase
{
    public const string NAME = "RateUI";
    /// <summary>
    /// Static, so these values survive between instances, and a show without parameters reuses the
    /// previous ones.
    /// </summary>
    public static bool isself;
    public static OpenPackageUIEnum openUI;
    private void BindingBtnEvent()
    {
        Btn_Confirm.onClick.AddListener(this.BtnEvnt_Confirm);
        Btn_Later.onClick.AddListener(this.BtnEvnt_Later);
    }

    private void BtnEvnt_Confirm()
    {
        CommonFunction.SendReceivePack(PackageTypeEnum.Rate,openUI, isself, PlayerData.Instance.CanGetShareGift());
        InlandSdkTools.instance.GotoMarket();
    }

    private void BtnEvnt_Later()
    {
        CommonFunction.SendClosePack(PackageTypeEnum.Rate,openUI, isself, PlayerData.Instance.CanGetShareGift());
        UIManager.Instance.CloseGameUI(NAME);
    }

    protected override void OnInitialize(UnityEngine.Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
        Txt_Text_GoldNum.text = "×" + GlobalConst.RATE_GOLD;
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        if (paras.Length > 0)
        {
            isself = (bool) paras[0];
            openUI = (OpenPackageUIEnum) paras[1];

        }

        if (isself == false)
        {
            CommonFunction.SendClickPack(PackageTypeEnum.Rate, openUI, PlayerData.Instance.CanGetShareGift());
        }
    }
}
