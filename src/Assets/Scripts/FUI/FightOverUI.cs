/*
 * Shows the end-of-fight result from a bool passed as the first show argument. In single or stage
 * games it shows one title with restart and quit buttons. Otherwise it shows two tips, the lower
 * one for the given result and the upper one for its opposite, with a continue button. Restart and
 * continue both close the panel and set the fight back to FightStart.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightOverUI : FightOverUIBase
{
    public const string NAME = "FightOverUI";

    /// <summary>
    /// Result text colours: win is a pale yellow and lose a mid grey, both fully opaque.
    /// </summary>
    private Color winColor = new Color32(255, 252, 170, 255);
    private Color loseColor = new Color32(145, 145, 145, 255);


    private void BindingBtnEvent()
    {
        // Continue reuses Restart's handler, so both layouts restart the fight the same way.
        Btn_Continue.onClick.AddListener(BtnEvnt_Restart);
        Btn_Restart.onClick.AddListener(BtnEvnt_Restart);
        Btn_Quit.onClick.AddListener(BtnEvnt_Quit);
    }

    private void BtnEvnt_Restart()
    {
        Singleton<UIManager>.Instance.CloseGameUI(NAME);
        Singleton<FightManager>.Instance.ChangeGameState(Fight.EGameState.FightStart);
    }

    private void BtnEvnt_Quit()
    {   
        Singleton<FightManager>.Instance.ExitFight();
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
    }


    protected override void OnShow(params object[] paras)
    {
        if (Fight.FightCommon.IsSingleOrStage(Singleton<FightManager>.Instance.GameType))
        {
            Gobj_Single.SetActive(true);
            Gobj_Multi.SetActive(false);
            // paras[0] must be a boxed bool; a missing argument throws an index error, and any
            // other type throws an invalid cast.
            bool isWin = (bool)paras[0];
            SetTextWin(isWin, Img_Title, Txt_ResultTitle, false);
        }
        else
        {
            Gobj_Multi.SetActive(true);
            Gobj_Single.SetActive(false);
            bool isWin = (bool)paras[0];
            SetTextWin(isWin, Img_TipDown, Txt_TipDown);
            // The upper tip shows the opposite result, so isWin true gives a winning lower tip and
            // a losing upper tip.
            SetTextWin(!isWin, Img_TipUp, Txt_TipUp);
        }
    }

    private void SetTextWin(bool isWin, Image light, Text txt, bool isMulti = true)
    {
        string winStr = CommonString.GetStringByID(7);
        string loseStr = CommonString.GetStringByID(8);

        // The highlight image is shown only on the winning side.
        light.enabled = isWin;
        if (isWin)
        {
            txt.text = winStr;
            txt.color = winColor;
            // Font size changes only in the multi layout (85 for a win, 50 for a loss); the single
            // title keeps the size set in the prefab.
            if (isMulti)
            {
                txt.fontSize = 85;
            }
        }
        else
        {
            txt.text = loseStr;
            txt.color = loseColor;
            if (isMulti)
            {
                txt.fontSize = 50;
            }
        }
        // The text's parent must carry ResizeByLocalizationText, or resize is null and the next
        // line throws; it runs after the text, colour and size are set.
        ResizeByLocalizationText resize = txt.transform.parent.GetComponent<ResizeByLocalizationText>();
        resize.SetTxt(txt);
        resize.Resize();
    }
}
