/*
 * Groups fixed settings in one place: Resources folder prefixes, keys for locally saved values, a
 * new player's starting gold and skins, skin prices, reward amounts and the daily share limit. The
 * nested SoundName class adds audio clip names. Each path constant ends in a slash, so a file name
 * can be appended to it directly.
 */
using UnityEngine;

public class GlobalConst
{
    //Resources路径

    public const string PATH_UI = "Prefabs/UI/";

    public const string PATH_IMAGE = "Image/";

    public const string PATH_CONFIG = "Config/";

    public const string PATH_EFFECT = "Effect/";

    public const string PATH_SOUND = "Sound/";

   
    //内购支付使用的字符串
    public const string developerPayload = "developerPayload";

    //保存在本地的玩家神币的Key
    public const string PLAYER_GOLD_KEY = "PLAYER_GOLD_KEY";

    /// <summary>
    /// The whole string, including the trailing " 10", is the key text, so any edit to it changes
    /// which stored entry is looked up.
    /// </summary>
    public const string NEW_PLAYER_KEY = "Is_New_Player 10";

    public const string BALL_SKIN_ANI_IDLE = "idle";
    
    //玩家初始金币数
    public const int PLAYER_DEFAULT_GOLD = 100;

    //玩家初始的球头像的ID
    public const int PLAYER_DEFAULT_BALL_SKIN = 1001;

    //玩家初始的桌面皮肤的ID
    public const int PLAYER_DEFAULT_TABLE_SKIN = 1001;

    //玩家初始拥有的球头像的ID列表
    public const string PLAYER_DEFAULT_BALL_SKIN_LIST = "1001";

    //玩家初始拥有的声场皮肤的ID列表
    public const string PLAYER_DEFAULT_TABLE_SKIN_LIST = "1001";

    //球皮肤的价格
    public const int BALL_SKIN_PRICE = 150;

    //场景皮肤价格
    public const int TABLE_SKIN_PRICE = 1000;

    //玩家看广告获得的金币数
    public const int SEE_ADS_AWARD = 50;

    //玩家好评分享获得的神币数
    public const int RATE_GOLD = 300;

    //第二天礼包的神币数
    public const int NEXTDAY_GOLD = 500;

    //胜利分享奖励每天次数
    public const int SHARE_LIMIT = 1;
    //胜利分享奖励的金币数
    public const int SHARE_GOLD = 200;

    /// <summary>
    /// Bare clip names with no folder or extension, kept apart from PATH_SOUND.
    /// </summary>
    public static class SoundName
    {
        public const string ShowLevel = "show_level";

        public const string Win = "winner";

        public const string Lose = "loser";

        public const string Pause = "pause";

        /// <summary>
        /// Callers use the constant names, so a renamed clip asset needs only its string changed
        /// here.
        /// </summary>
        public const string BorderHit = "hit_paddle1";

        public const string PlayerHit1 = "puck_hit1";

        public const string PlayerHit2 = "puck_hit2";

        public const string Goal = "goal";

        public const string Coin = "coin";
    }
}
