/*
 * Passes the game's analytics to GameAnalytics. Init starts the SDK, and each public method sends
 * fixed events. Most are design events whose id is a colon-separated path ending in a type, state
 * or id. Progression methods report start, complete or fail for 1P by difficulty, for 2P, and for
 * stages by id. Stage results and win times also go out as design events carrying a number, and a
 * bought gold pack becomes a business event.
 */
using Fight;
using GameAnalyticsSDK;

// The game's analytics events, handed to GameAnalytics
public class GameAnalyticsManager : MonoSingleton<GameAnalyticsManager>
{
    public override void Init()
    {
        base.Init();
        GameAnalytics.Initialize();
    }

    /// <summary>
    /// Enums are joined by their names: (shop, clickbtn) gives "Ad:Incentivized:shop:clickbtn".
    /// </summary>
    public void Ad_Incentivized(AwardAdType type, EAdAnaState state) { Design("Ad:Incentivized:" + type + ":" + state); }
    public void Ad_Interstitial(string eventType) { Design("Ad:Interstitial:" + eventType); }
    public void Ad_InterstitialVideo(string eventType) { Design("Ad:InterstitialVideo:" + eventType); }
    public void BallSkin_Use(uint id) { Design("BallSkin:Use:" + id); }
    public void TableSkin_Use(uint id) { Design("TableSkin:Use:" + id); }
    public void TableSkin_Buy(uint id) { Design("TableSkin:Buy:" + id); }
    public void TableSkin_Equip(uint id) { Design("TableSkin:Equip:" + id); }
    public void LoginReward_Open() { Design("LoginReward:Open"); }
    public void LoginReward_Claim(uint id) { Design("LoginReward:Claim:" + id); }
    public void LoginReward_ClickDouble(uint id) { Design("LoginReward:ClickDouble:" + id); }
    public void LoginReward_Double(uint id) { Design("LoginReward:Double:" + id); }
    public void MenuUIClick_1P() { Design("MenuUI:Click:1P"); }
    public void MenuUIClick_2P() { Design("MenuUI:Click:2P"); }
    public void MenuUIClick_Stage() { Design("MenuUI:Click:Stage"); }
    public void OpenAchievement_MenuUI() { Design("Achievement:Open:MenuUI"); }
    public void OpenShop_MenuUI() { Design("Shop:Open:MenuUI"); }
    public void OpenShop_SettlementUI() { Design("Shop:Open:SettlementUI"); }
    public void PlayStage() { Design("Stage:Play"); }
    public void PurchaseGoldClick(uint id) { Design("Purchase:GoldClick:" + id); }
    public void PurchaseNoAD() { Design("Purchase:NoAD"); }

    public void P1Start(EGameDifficulty dif) { Progression(GAProgressionStatus.Start, "1P", dif.ToString()); }
    /// <summary>
    /// Win picks Complete, a loss Fail; either way the event is "1P" with the difficulty name as
    /// its second level.
    /// </summary>
    public void P1Finish(EGameDifficulty dif, bool win) { Progression(win ? GAProgressionStatus.Complete : GAProgressionStatus.Fail, "1P", dif.ToString()); }
    /// <summary>
    /// 2P has no second level, so these call the SDK directly instead of going through Progression.
    /// </summary>
    public void P2Start() { GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "2P"); }
    public void P2Finish() { GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "2P"); }
    public void StageStart(uint id) { Progression(GAProgressionStatus.Start, "Stage", id.ToString()); }
    /// <summary>
    /// The seconds travel as the design event's numeric value, with the stage id in the event path.
    /// </summary>
    public void TimeForWinTheStage(uint id, float seconds) { GameAnalytics.NewDesignEvent("Stage:WinTime:" + id, seconds); }

    // opponentScore: the opponent's goals
    public void StageComplete(uint id, int opponentScore)
    {
        Progression(GAProgressionStatus.Complete, "Stage", id.ToString());
        // Besides the progression, a design event per stage carries the score as its value.
        GameAnalytics.NewDesignEvent("Stage:Complete:" + id, opponentScore);
    }

    public void StageFailed(uint id, int playerScore)
    {
        Progression(GAProgressionStatus.Fail, "Stage", id.ToString());
        GameAnalytics.NewDesignEvent("Stage:Failed:" + id, playerScore);
    }

    public void PurchaseGoldSucceed(uint id)
    {
        StoreGoldData pack = Singleton<ConfigManager>.Instance.StoreGoldData.GetData(id);
        // Amount in cents of CNY. A Price0 of 6 gives 600, and the cast truncates, so 5.999 gives
        // 599.
        GameAnalytics.NewBusinessEvent("CNY", (int)(pack.Price0 * 100), "Gold", pack.ProductId, "Shop");
    }

    private void Design(string eventId)
    {
        GameAnalytics.NewDesignEvent(eventId);
    }

    private void Progression(GAProgressionStatus status, string mode, string level)
    {
        GameAnalytics.NewProgressionEvent(status, mode, level);
    }
}
