/*
 * Holds every config table and loads each one from the Config resource named after it. Initialize
 * must run before any table is read; Main calls it early in Start, before PlayerData and
 * AchieveManager.
 */
using Assets.Config;

// The config tables, each loaded from Config/<member name>.
public class ConfigManager : Singleton<ConfigManager>
{
    public LevelDataConfig LevelData = new LevelDataConfig();
    public LevelPropDataConfig LevelPropData = new LevelPropDataConfig();
    public BallSkinConfig BallSkin = new BallSkinConfig();
    public TableSkinConfig TableSkin = new TableSkinConfig();
    public StoreGoldDataConfig StoreGoldData = new StoreGoldDataConfig();
    public LoginRewardDataConfig LoginRewardData = new LoginRewardDataConfig();
    public AchievementDataConfig AchievementData = new AchievementDataConfig();

    /// <summary>
    /// Each Load clears and refills its table, so calling this again reloads everything.
    /// </summary>
    public void Initialize()
    {
        LevelData.Load("LevelData");
        LevelPropData.Load("LevelPropData");
        BallSkin.Load("BallSkin");
        TableSkin.Load("TableSkin");
        StoreGoldData.Load("StoreGoldData");
        LoginRewardData.Load("LoginRewardData");
        AchievementData.Load("AchievementData");
    }
}
