/*
 * Supplies interface text by numeric ID in Chinese or English. A static constructor fills two
 * tables with the same keys, 1 to 10, and GetStringByID picks a table from Main.AppLanguage.
 * Entries 9 and 10 are format patterns with a {0} slot for the caller to fill, for example "STAGE
 * {0}" for a stage number.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CommonString
{
    public static Dictionary<uint, string> ChineseStrings = new Dictionary<uint, string>();

    public static Dictionary<uint, string> EnglistStrings = new Dictionary<uint, string>();

    /// <summary>
    /// Runs once, before the class is first used. Each ID must be added only once per table,
    /// because Dictionary.Add throws on a duplicate key.
    /// </summary>
    static CommonString()
    {
        ChineseStrings.Add(1, "已购买");

        EnglistStrings.Add(1, "Purchased");

 
        ChineseStrings.Add(2, "网络连接失败");

        EnglistStrings.Add(2, "Network connection failed");


        ChineseStrings.Add(3, "购买初始化失败");

        EnglistStrings.Add(3, "Initialization failed");


        ChineseStrings.Add(4, "广告尚未准备就绪");

        EnglistStrings.Add(4, "The Ads are loading, try later please.");


        ChineseStrings.Add(5, "金币不足");

        EnglistStrings.Add(5, "lack of coin");


        ChineseStrings.Add(6, "加载中...");

        EnglistStrings.Add(6, "loading...");

        ChineseStrings.Add(7, "胜 利");

        EnglistStrings.Add(7, "YOU WIN");


        ChineseStrings.Add(8, "失 败");

        EnglistStrings.Add(8, "YOU LOSE");

        ChineseStrings.Add(9, "第{0}关");

        EnglistStrings.Add(9, "STAGE {0}");

        ChineseStrings.Add(10, "目标:{0}");

        EnglistStrings.Add(10, "Goals:{0}");
    }

    /// <summary>
    /// An ID missing from the chosen table throws KeyNotFoundException rather than returning null.
    /// Any language other than Chinese, including unlisted enum values, falls back to the English
    /// table.
    /// </summary>
    public static string GetStringByID( uint id)
    {
        switch ( Main.AppLanguage )
        {
            case EAppLanguage.Chinese:

                 return ChineseStrings[id];

            case EAppLanguage.English:

                return EnglistStrings[id];

            default:

                return EnglistStrings[id];
        }
    }
}
