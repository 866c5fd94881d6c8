/*
 * A share popup for the share gift. Confirming sends a receive event, records the time, registers
 * ShareCallBack with Main and opens the SDK share with a fixed message plus the product name. The
 * callback sends a success event and adds SHARE_GOLD only when more than 5 seconds have passed and
 * GetShareGift returns true. Later sends a close event and closes the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShareUI : ShareUIBase
{
    public const string NAME = "ShareUI";

	DateTime share_opentime;

	bool isself;
	OpenPackageUIEnum openUI;
    private void BindingBtnEvent()
    {
        this.Btn_Confirm.onClick.AddListener(BtnEvnt_Confirm);
        this.Btn_Later.onClick.AddListener(BtnEvnt_Later);
    }

    private void BtnEvnt_Confirm()
    {
		CommonFunction.SendReceivePack(PackageTypeEnum.Share, openUI, isself, PlayerData.Instance.CanGetShareGift ());

		// Stored before sharing so ShareCallBack can measure how long the user was away.
		share_opentime = InlandSdkTools.instance.NowTime;

		Main.SetShareCallBack(ShareCallBack);
		
		string txt = "Hi！安利你一款超级好玩的游戏:" + Application.productName;
		InlandSdkTools.instance.Share (txt);
    }
	private void ShareCallBack()
	{
		CommonFunction.SendReceiveSuccess(PackageTypeEnum.Share, openUI, isself, PlayerData.Instance.CanGetShareGift ());
		// Returning after 3 seconds grants nothing; after 6 seconds the gift check runs.
		if((InlandSdkTools.instance.NowTime - share_opentime).TotalSeconds > 5f)
		{
			if (PlayerData.Instance.GetShareGift())
			{
				PlayerData.Instance.AddGold(GlobalConst.SHARE_GOLD);
			}
		}
		
	}

    private void BtnEvnt_Later()
    {
		CommonFunction.SendClosePack(PackageTypeEnum.Share, openUI, isself, PlayerData.Instance.CanGetShareGift ());
        UIManager.Instance.CloseGameUI(NAME);
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
		this.Txt_Text_GoldNum.text = "×"+GlobalConst.SHARE_GOLD;
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
		// When any parameter is passed, index 1 is read as well, so callers must pass both.
		if (paras.Length > 0) {
			this.isself = (bool)paras[0];
			this.openUI = (OpenPackageUIEnum)paras[1];
		}
		if (!isself)
			CommonFunction.SendClickPack (PackageTypeEnum.Share,openUI,PlayerData.Instance.CanGetShareGift ());
    }
}
