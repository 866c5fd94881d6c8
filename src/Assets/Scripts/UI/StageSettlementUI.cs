/*
 * Runs the panel shown when a stage ends. OnShow reads the score and the target score, decides win
 * or loss, then sets up the stars, the gold label, the play buttons and the skin and achievement
 * shortcut buttons. On a win, the stars animate in while _starAnimating blocks the Claim, Double,
 * Again, Next and revive handlers. Claim and Double credit gold at most once per showing, guarded
 * by hasGetAward, then move on through BtnEvnt_Next. Two registered messages refresh the shortcut
 * buttons, and OnClose cancels the delayed button timers.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StageSettlementUI : StageSettlementUIBase
{
    public const string NAME = "StageSettlementUI";

    //ui
    private SettlementUI_AchieveItem[] settlementUI_AchieveItems;//左边的成就目标item

    /// <summary>
    /// Captured in OnShow; together with _curLvStar it feeds GetLevelPassGoldNum for the gold label
    /// and for both claim paths.
    /// </summary>
    private uint _curLvID;              //当前关卡数
    /// <summary>
    /// Assigned only on a win; after a loss it keeps whatever the previous showing left.
    /// </summary>
    private int _curLvStar;             //当前星数

    bool hasShowInterstitialAD = false; //是否插播
    /// <summary>
    /// Reset in OnShow and set once gold is credited, so Claim after a paid Double, or a second
    /// Claim, adds nothing.
    /// </summary>
    bool hasGetAward = false;           //是否获取额外奖励

    public Sprite grayStar;
    public Sprite lightStar;
    public Image[] Stars;
    /// <summary>
    /// Set by SetStar and cleared by a 0.8 s timer; while it is true the play-flow handlers return
    /// at once.
    /// </summary>
    private bool _starAnimating = false;//星星是否正在动画播放

    /// <summary>
    /// Each pair is one star's path: the star is placed at the anchored position [0], then tweened
    /// toward [1] while it shrinks.
    /// </summary>
    public Vector2[] starPos1 = new Vector2[] { new Vector2(-129, 331),new Vector2(-129, 258) };
    public Vector2[] starPos2 = new Vector2[] { new Vector2(0, 360), new Vector2(0, 290) };
    public Vector2[] starPos3 = new Vector2[] { new Vector2(129, 331), new Vector2(129, 258) };

    #region 按钮事件
    private void BindingBtnEvent()
    {
        Btn_Again.onClick.AddListener(BtnEvnt_Again);
        Btn_NewLife.onClick.AddListener(BtnEvnt_NewLife);
        Btn_Claim.onClick.AddListener(BtnEvnt_Claim);
        Btn_Double.onClick.AddListener(BtnEvnt_Double);
        Btn_OpenSkin.onClick.AddListener(BtnEvnt_OpenSkin);
        Btn_OpenAchieve.onClick.AddListener(BtnEvnt_OpenAchieve);
    }
    void BtnEvnt_OpenSkin()
    {
        MonoSingleton<GameAnalyticsManager>.Instance.OpenShop_SettlementUI();
        // A balance of at least 1000 opens the shop on the Field tab; otherwise it opens on the
        // Ball tab.
        if (Singleton<PlayerData>.Instance.IsGoldEnough(1000, false))
        {
            Singleton<UIManager>.Instance.ShowGameUI("ShopUI", new object[] { EShopType.Field });
        }
        else
        {
            Singleton<UIManager>.Instance.ShowGameUI("ShopUI", new object[] { EShopType.Ball });
        }
    }
    void BtnEvnt_OpenAchieve()
    {
        Singleton<UIManager>.Instance.ShowGameUI("AchievementUI", new object[0]);
    }
    //双倍
    void BtnEvnt_Double()
    {
        if (_starAnimating) return;
        if (!hasGetAward)
        {
            MonoSingleton<GameAnalyticsManager>.Instance.Ad_Incentivized(AwardAdType.gift, EAdAnaState.clickbtn);
            // Gold is added only inside the ad callback, and only when the callback reports the
            // gift type. In that case twice the pass gold is credited, for example 2 × 40 = 80,
            // and the next stage loads; any other result leaves the panel open.
            MonoSingleton<AdController>.Instance.ShowIncentivizedAd(true, delegate (string str)
            {
                if (str == AwardAdType.gift.ToString())
                {
                    Singleton<PlayerData>.Instance.AddGold(Fight.FightCommon.GetLevelPassGoldNum(_curLvID, _curLvStar) * 2);
                    hasGetAward = true;
                    BtnEvnt_Next();
                }
            }, AwardAdType.gift);
        }
        else
        {
            BtnEvnt_Next();
        }
    }
    //领取
    void BtnEvnt_Claim()
    {
        if (_starAnimating) return;
        // Reports a won game to the ad controller before crediting the single pass gold and
        // advancing.
        MonoSingleton<AdController>.Instance.GameOver(Fight.EGameType.Stage, true);
        if (!hasGetAward)
        {
            Singleton<PlayerData>.Instance.AddGold(Fight.FightCommon.GetLevelPassGoldNum(_curLvID, _curLvStar));
            hasGetAward = true;
        }
        BtnEvnt_Next();
    }
    //再试一次
    void BtnEvnt_Again()
    {
        if (_starAnimating) return;
        // Reports a lost game, clears revival, closes this panel and restarts the same stage in
        // the FightStart state.
        MonoSingleton<AdController>.Instance.GameOver(Fight.EGameType.Stage, false);
        Singleton<FightManager>.Instance.StageRecoverLife(false);
        Singleton<UIManager>.Instance.CloseGameUI(NAME, null);
        Singleton<FightManager>.Instance.ChangeGameState(Fight.EGameState.FightStart);
    }
    //跳过/下一关
    void BtnEvnt_Next()
    {
        if (_starAnimating) return;
        Singleton<FightManager>.Instance.StageRecoverLife(false);
        // With MaxStageID 50 and current stage 50, nextID is 51, so the fight exits instead of
        // loading a stage.
        uint nextID = Singleton<FightManager>.Instance.CurLevelID + 1;
        if (nextID > Singleton<ConfigManager>.Instance.LevelData.MaxStageID)
        {//没下一关了
            Singleton<FightManager>.Instance.StageRecoverLife(false);
            Singleton<FightManager>.Instance.ExitFight();
            return;
        }
        // If the next stage is still locked, nothing happens and the panel stays open.
        if (Fight.FightCommon.IsLevelUnlock(nextID))
        {
            Singleton<FightManager>.Instance.CurLevelID = nextID;
            MonoSingleton<Main>.Instance.ChangeState("FightState");
        }
    }
    //免费复活
    void BtnEvnt_NewLife()
    {
        if (_starAnimating) return;
        RevivalBtnClick();
    }
    #endregion
    public override void NotificationHandle(uint msgID, params object[] content)
    {
        switch (msgID)
        {
            // Both IDs handled here must also be returned by NotificationRegister, or these
            // refreshes never run.
            case 22u:
                ShowAchieveBtn();
                break;
            case (uint)MessageID.CloseShop:
                ShowSkinBtn();
                break;
        }
    }
    public override List<uint> NotificationRegister()
    {
        List<uint> cmdList = new List<uint>();
        cmdList.Add(22u);
        cmdList.Add((uint)MessageID.CloseShop);
        return cmdList;
    }
    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
        // Fixed at three images; the loops in SetStar and the methods Show1 to Show3 index this
        // array directly.
        Stars = new Image[] { Img_Star1, Img_Star2, Img_Star3 };
        settlementUI_AchieveItems = new SettlementUI_AchieveItem[]
        {
            Tran_UIRoot.Find("AchieveObj/AchieveItem1").GetComponent<SettlementUI_AchieveItem>(),
            Tran_UIRoot.Find("AchieveObj/AchieveItem2").GetComponent<SettlementUI_AchieveItem>(),
            Tran_UIRoot.Find("AchieveObj/AchieveItem3").GetComponent<SettlementUI_AchieveItem>(),
        };
        // The inspector sprites are overwritten with the first and third star images' scene
        // sprites, so those images must start lit and gray.
        lightStar = Img_Star1.sprite;
        grayStar = Img_Star3.sprite;
    }
    protected override void OnShow(params object[] paras)
    {
        // Both entries must be boxed ints; a missing entry or another type throws here.
        int score = (int)paras[0];
        int maxscore = (int)paras[1];
        _curLvID = Singleton<FightManager>.Instance.CurLevelID;
        // Winning needs a strictly higher score, so 100 : 100 counts as a failure.
        if (score > maxscore)//胜利
        {
            SetWinObjs(true);
            _curLvStar = Fight.FightCommon.GetStarByScore(score, maxscore);
            SetStar(_curLvStar);
            int getGoldExt = Fight.FightCommon.GetLevelPassGoldNum(_curLvID, _curLvStar);
            Txt_GoldNum.text = string.Format("+{0}", getGoldExt);
        }
        else
        {
            SetWinObjs(false);
        }
        CheckShowFailedAd(score - maxscore);

        Txt_LevelID.text = string.Format(CommonString.GetStringByID(9u), Fight.FightCommon.GetLevelNum(_curLvID));
        Txt_Score.text = string.Format("{0} : {1}", score, maxscore);
        SetBtn(score > maxscore);
        ShowAchieve();
        ShowSkinBtn();
        ShowAchieveBtn();
        // The flags are reset after SetBtn, so each showing allows one reward.
        hasShowInterstitialAD = false;
        hasGetAward = false;
    }
    protected override void OnClose()
    {
        // Stops the 2 s button reveals from firing after the panel has closed.
        Scheduler.Instance.RemoveTimer(DelayShowBtn_Claim);
        Scheduler.Instance.RemoveTimer(DelayShowBtn_Again);
        base.OnClose();
    }
    /// <summary>
    /// If the fight's RecoverLife flag is set, it is cleared; otherwise the method does nothing.
    /// </summary>
    public void CheckShowFailedAd(int scoreDelta)
    {
        if (Singleton<FightManager>.Instance.RecoverLife) //首次如果复活就不弹窗广告了
        {
            Singleton<FightManager>.Instance.RecoverLife = false;
            return;
        }
    }
    private void RevivalBtnClick()
    {
        MonoSingleton<GameAnalyticsManager>.Instance.Ad_Incentivized(AwardAdType.relive, EAdAnaState.clickbtn);
        // The panel closes and the fight resumes with a life only when the callback reports the
        // relive type.
        MonoSingleton<AdController>.Instance.ShowIncentivizedAd(true, delegate (string str)
        {
            if (str == AwardAdType.relive.ToString())
            {
                Singleton<UIManager>.Instance.CloseGameUI(NAME, null);
                Singleton<FightManager>.Instance.StageRecoverLife(true);
            }
        }, AwardAdType.relive);
    }
    public void SetStar(int num)
    {
        // Negative counts clamp to 0, which makes all three stars gray. The count must be at most
        // 3, matching the length of Stars.
        if (num < 0) num = 0;
        for (int i = 0; i < num; i++)
        {
            Stars[i].sprite = lightStar;
            // Every star starts hidden; ShowStarAnim enables each one when its turn comes.
            Stars[i].enabled = false;
        }
        for (int i = num; i < 3; i++)
        {
            Stars[i].sprite = grayStar;
            Stars[i].enabled = false;
        }
        _starAnimating = true;
        // The stars start at 0, 0.2 and 0.4 s and each tween lasts 0.3 s, so the last one ends at
        // 0.7 s, before the lock clears at 0.8 s.
        Show1();
        Scheduler.Instance.AddTimer(0.2f, false, Show2);
        Scheduler.Instance.AddTimer(0.4f, false, Show3);
        Scheduler.Instance.AddTimer(0.8f, false, delegate ()
        {
            _starAnimating = false;
        });
    }
    public void Show1()
    {
        ShowStarAnim(Stars[0], starPos1);
    }
    public void Show2()
    {
        ShowStarAnim(Stars[1], starPos2);
    }
    public void Show3()
    {
        ShowStarAnim(Stars[2], starPos3);
    }
    public void ShowStarAnim(Image star, Vector2[] pos)
    {
        star.enabled = true;
        RectTransform rtrans = star.rectTransform;
        // Alpha fades from 0 to 1 over 0.1 s, while the move and the shrink from 3× to 1× run over
        // 0.3 s with InCirc easing, which starts slowly and speeds up.
        star.color = new Color(1, 1, 1, 0);
        star.DOFade(1, 0.1f);
        float t = 0.3f;
        rtrans.anchoredPosition = pos[0];
        rtrans.localScale = Vector3.one * 3;

        rtrans.DOLocalMove(pos[1], t).SetEase(Ease.InCirc);
        rtrans.DOScale(1, t).SetEase(Ease.InCirc);
    }

    public void SetBtn(bool win)
    {
        Btn_Double.gameObject.SetActive(win);
        Btn_NewLife.gameObject.SetActive(!win);
        // When award-ad items are forced off, both ad buttons are hidden and Claim and Again sit
        // at y 60 instead of 37.
        if (MonoSingleton<AdController>.Instance.ForceCloseAwardADItems())
        {
            Btn_Double.gameObject.SetActive(false);
            Btn_NewLife.gameObject.SetActive(false);
            Btn_Claim.transform.localPosition = new Vector3(0, 60, 0);
            Btn_Again.transform.localPosition = new Vector3(0, 60, 0);
        }
        else
        {
            Btn_Claim.transform.localPosition = new Vector3(0, 37f, 0);
            Btn_Again.transform.localPosition = new Vector3(0, 37f, 0);
        }
        // Claim and Again start hidden and appear after 2 s through timers that OnClose removes.
        Btn_Claim.gameObject.SetActive(false);
        Btn_Again.gameObject.SetActive(false);
        if (win)
        {
            Scheduler.Instance.AddTimer(2, false, DelayShowBtn_Claim);
        }
        else
        {
            Scheduler.Instance.AddTimer(2, false, DelayShowBtn_Again);
        }
        // The analytics show event fires only for the ad buttons still visible after the force-off
        // check.
        if (Btn_Double.gameObject.activeSelf)
        {
            MonoSingleton<GameAnalyticsManager>.Instance.Ad_Incentivized(AwardAdType.gift, EAdAnaState.showbtn);
        }
        if (Btn_NewLife.gameObject.activeSelf)
        {
            MonoSingleton<GameAnalyticsManager>.Instance.Ad_Incentivized(AwardAdType.relive, EAdAnaState.showbtn);
        }
    }

    void DelayShowBtn_Claim()
    {
        Btn_Claim.gameObject.SetActive(true);
    }

    void DelayShowBtn_Again()
    {
        Btn_Again.gameObject.SetActive(true);
    }

    public void SetWinObjs(bool win)
    {
        Gobj_SucceedBG.SetActive(win);
        Gobj_FailBG.SetActive(!win);
        Gobj_Coin.SetActive(win);
    }
    public void ShowAchieve()
    {
    }
    public void ShowSkinBtn()
    {
        // Uses a 150 gold threshold, lower than the 1000 that picks the shop tab, so the button
        // can appear while the shop still opens on Ball.
        if (Singleton<PlayerData>.Instance.IsGoldEnough(150, false))
        {//足够


            Btn_OpenSkin.gameObject.SetActive(true);
        }
        else
        {
            Btn_OpenSkin.gameObject.SetActive(false);

        }
        FixSkinAndAchiPos();
    }
    public void ShowAchieveBtn()
    {
        if (Singleton<AchieveManager>.Instance.CanGetAwardCount > 0)
        {
            Btn_OpenAchieve.gameObject.SetActive(true);
        }
        else
        {
            Btn_OpenAchieve.gameObject.SetActive(false);
        }
        FixSkinAndAchiPos();
    }
    /// <summary>
    /// Lays out the skin and achievement buttons by how many are active. With none active, only
    /// Claim and Again move, to y 60 when ads are forced off. With one active, both buttons share
    /// one spot. With two active and ads forced off, skin goes to x −188 and achievement to x −108;
    /// with ads allowed, they stack at y +35 and −35.
    /// </summary>
    void FixSkinAndAchiPos()
    {
        int count = 0;
        if (Btn_OpenAchieve.gameObject.activeSelf)
        {
            count++;
        }
        if (Btn_OpenSkin.gameObject.activeSelf)
        {
            count++;
        }
        if (count == 0)
        {
            if (MonoSingleton<AdController>.Instance.ForceCloseAwardADItems())
            {
                Btn_Claim.transform.localPosition = new Vector3(0, 60, 0);
                Btn_Again.transform.localPosition = new Vector3(0, 60, 0);
            }
            return;
        }
        if (MonoSingleton<AdController>.Instance.ForceCloseAwardADItems())
        {
            if (count == 1)
            {
                Btn_OpenSkin.transform.localPosition = new Vector3(-148, 0, 0);
                Btn_OpenAchieve.transform.localPosition = new Vector3(-148, 0, 0);
            }
            if (count == 2)
            {
                Btn_OpenSkin.transform.localPosition = new Vector3(-188, 0, 0);
                Btn_OpenAchieve.transform.localPosition = new Vector3(-108, 0, 0);
            }
        }
        else
        {
            if (count == 1)
            {
                Btn_OpenSkin.transform.localPosition = Vector3.zero;
                Btn_OpenAchieve.transform.localPosition = Vector3.zero;
            }
            if (count == 2)
            {
                Btn_OpenSkin.transform.localPosition = Vector3.up * 35;
                Btn_OpenAchieve.transform.localPosition = -Vector3.up * 35;
            }
        }
    }
}
