/*
 * Settings panel that toggles audio mute and particle effects, shows the app version and gold,
 * opens the CDKeyUI panel, and offers contact buttons that copy details to the clipboard. The on
 * and off icons are not separate assets: they are taken at initialization from the starting
 * sprites of the two tag images. soundOn and effectOn act only as scratch flags. Each tag refresh
 * reads them back from SoundManager and ShakePhone, so the icons follow those managers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingUI : SettingUIBase
{
    public const string NAME = "SettingUI";
    private Sprite togOn;
    private Sprite togOff;

    private bool soundOn;
    private bool effectOn;

    private void BindingBtnEvent()
    {
        Btn_Close.onClick.AddListener(this.BtnEvnt_Close);
        Btn_Volume.onClick.AddListener(this.BtnEvnt_Volume);
        Btn_Effect.onClick.AddListener(this.BtnEvnt_Effect);
        Btn_btn_cdkey.onClick.AddListener(this.BtnEvnt_CDKey);
        Btn_btn_email.onClick.AddListener(this.BtnEvnt_Email);
        Btn_btn_phone.onClick.AddListener(this.BtnEvnt_Phone);
        Btn_btn_qq.onClick.AddListener(this.BtnEvnt_QQ);
    }

    private void BtnEvnt_QQ()
    {
        var QQNumber = "10000000";
        // Copying and the hint happen only when opening the chat through the SDK returns false;
        // the hint shows only if the copy also returns true.
        if (!InlandSdkTools.instance.skipQQChat(QQNumber))
        {
            if (InlandSdkTools.instance.CopyContent(QQNumber))
            {
                string str = string.Format("客服QQ：{0}已复制到粘贴板", QQNumber);
                HintManager.Instance.ShowHint(str);
            }
        }
    }

    private void BtnEvnt_Phone()
    {
        var number = "000-00000000";
        if (InlandSdkTools.instance.CopyContent(number))
        {
            string str = string.Format("客服电话：{0}已复制到粘贴板", number);
            HintManager.Instance.ShowHint(str);
        }
    }

    private void BtnEvnt_Email()
    {
        var Email = "support@contact.example";
        if (InlandSdkTools.instance.CopyContent(Email))
        {
            string str = string.Format("复制{0}成功",Email);
            HintManager.Instance.ShowHint(str);
        }
    }

    private void BtnEvnt_CDKey()
    {
        UIManager.Instance.ShowGameUI("CDKeyUI");
    }

    private void BtnEvnt_Close()
    {
        UIManager.Instance.CloseGameUI(NAME);
    }

    private void BtnEvnt_Volume()
    {
        // One flag drives both music and sound mute, so they always change together; SetSoundTag
        // then reloads soundOn from SoundManager.IsMute instead of trusting the flipped value.
        soundOn = !soundOn;
        SoundManager.Instance.SetMusicMute(!soundOn);
        SoundManager.Instance.SetSoundMute(!soundOn);
        SetSoundTag();
    }

    private void BtnEvnt_Effect()
    {
        // The new value is pushed to ShakePhone, and SetEffecTag reads NeedParticle back for the
        // icon.
        effectOn = !effectOn;
        ShakePhone.Instance.SetNeedParticle(effectOn);
        SetEffecTag();
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        // The volume tag's starting sprite becomes the "on" image and the effect tag's the "off"
        // image, so the prefab must start in those states.
        togOn = Img_VolumeTag.sprite;
        togOff = Img_EffectTag.sprite;

        BindingBtnEvent();
        //相关信息
        Tran_UIRoot.Find("Center/Version").GetComponent<Text>().text = string.Format("Version : {0}",Application.version);
        // Each item is shown only when the SDK reports its feature key as enabled.
        Gobj_AboutUs.SetActive(InlandSdkTools.instance.ShowState("kefu"));
        Gobj_item_qq.SetActive(InlandSdkTools.instance.ShowState("qqgroup"));
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        // Refreshed on every show, because the audio and particle settings live in other managers
        // and may change while the panel is closed.
        SetSoundTag();
        SetEffecTag();
        
        Txt_GoldNum.text = PlayerData.Instance.Gold.ToString();
    }

    private void SetSoundTag()
    {
        soundOn = !SoundManager.Instance.IsMute();
        Img_VolumeTag.sprite = soundOn ? togOn : togOff;
    }

    private void SetEffecTag()
    {
        effectOn = ShakePhone.Instance.NeedParticle;
        Img_EffectTag.sprite = effectOn ? togOn : togOff;
    }
}
