/*
 * Instantiates prefabs under a parent, converts a DateTime to epoch seconds, and builds analytics
 * payloads for gift pack events. Each Send method builds three strings of "key,value" pairs joined
 * by semicolons. The first holds pack, UI and payment flags. The second holds a progress snapshot
 * read from PlayerData, PurchaserManager and AndroidCNDataRecord. The third holds the seconds
 * since the scene loaded. All three are handed to InlandSdkTools.instance.CustomEventObject under
 * a fixed event name, and SendClickPack alone writes the pack's click record before reading it
 * back.
 */
using Fight;
using UnityEngine;
using Assets.Config;

public class CommonFunction
{
	/// <summary>
	/// Clones source through InstantiateGameObject and returns its T component, so the caller gets
	/// a usable T even when the prefab was built without one.
	/// </summary>
	public static T InstantiateObject<T>(GameObject source, Transform parent) where T : MonoBehaviour
	{
		GameObject go = InstantiateGameObject(source, parent);
        // The clone's own T is preferred, so prefab-configured field values survive; AddComponent
        // gives a fresh T with default fields.
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
		return comp;
	}

    /// <summary>
    /// Returns null for a null prefab. Otherwise it clones the prefab, and only when a parent is
    /// given it reparents the clone and resets its local transform.
    /// </summary>
    public static GameObject InstantiateGameObject(GameObject prefab, Transform parent)
    {
        if (prefab == null)
        {
            return null;
        }
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            // SetParent with one argument keeps the world position, so the local position and
            // rotation are reset right after to put the clone at the parent's origin.
            go.transform.SetParent(parent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            // Copying the prefab's local scale undoes the rescaling SetParent does to keep world
            // scale, so a parent scaled by 2 does not halve the clone.
            go.transform.localScale = prefab.transform.localScale;
        }
        return go;
    }

    /// <summary>
    /// Returns seconds between startTime and the Unix epoch, with the epoch shifted to local time
    /// so that a local startTime compares like for like. As a float, a value near 1.6 billion
    /// seconds is held in steps of 128 seconds.
    /// </summary>
    public static float DateToTimeSecond(System.DateTime startTime)
    {
        // A DateTime built this way has Kind Unspecified, which ToLocalTime converts as if it were
        // UTC.
        System.DateTime epoch = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return (float)(startTime - epoch).TotalSeconds;
    }

    /// <summary>
    /// Evaluated on every access, so each payload carries the version reported at send time.
    /// </summary>
    static string sdk_versions { get { return InlandSdkTools.instance.GetSDKVersion(); } }

    /// <summary>
    /// Builds one pair from the value's ToString, e.g. ("packId", 3) gives "packId,3". Callers
    /// append ';' between pairs but not after the last pair of each string.
    /// </summary>
    static string SendeObjectContent(string key, object val)
    {
        return key + "," + val;
    }
    /// <summary>
    /// 点击上架礼包
    /// </summary>
    /// <param name="packID"></param>
    public static void SendClickPack(PackageTypeEnum packID, OpenPackageUIEnum uiID, bool canGet)
    {
        // Called before any payload is built, so the sumClickCnt read below already sees what this
        // call stored for the pack.
        Singleton<PlayerData>.Instance.SetClickPackTime(packID.ToString());
        string sendStr = string.Empty;
        // First string: identifiers sent as their enum integers, plus flags sent as 1 or 0.
        sendStr += SendeObjectContent("zeusVersion", sdk_versions) + ";";
        sendStr += SendeObjectContent("packId", (int)packID) + ";";
        sendStr += SendeObjectContent("uiSort", (int)uiID) + ";";
        // hasPaid is 1 whenever the GetAllMonetary total is above zero, and 0 otherwise.
        sendStr += SendeObjectContent("hasPaid", PurchaserManager.instance.GetAllMonetary() > 0 ? 1 : 0) + ";";
        sendStr += SendeObjectContent("reachRequire", canGet ? 1 : 0);

        // Second string: a progress snapshot. The receive, success and close events repeat it with
        // the same keys in the same order.
        string sendStr1 = string.Empty;
        sendStr1 += SendeObjectContent("sumPaidMoney", PurchaserManager.instance.GetAllMonetary()) + ";";
        sendStr1 += SendeObjectContent("sumClickCnt", Singleton<PlayerData>.Instance.GetClickPackTime(packID.ToString())) + ";";
        sendStr1 += SendeObjectContent("currentStartCnt", Singleton<PlayerData>.Instance.GetAppOpen()) + ";";
        int passCnt1, passCnt2, passCnt3;
        // Fills three per-star counts, and currentLevel is their sum. For example, counts of 5, 3
        // and 2 send currentLevel 10, challengeModeStar1 5 and challengeModeStar3 2.
        MonoSingleton<AndroidCNDataRecord>.Instance.GetStagePassCountByStar(out passCnt1, out passCnt2, out passCnt3);
        sendStr1 += SendeObjectContent("currentLevel", passCnt1 + passCnt2 + passCnt3) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar3", passCnt3) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar2", passCnt2) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar1", passCnt1) + ";";
        sendStr1 += SendeObjectContent("singleModeEasy", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Easy)) + ";";
        // The key singleModeSimple carries the Normal difficulty count.
        sendStr1 += SendeObjectContent("singleModeSimple", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Normal)) + ";";
        sendStr1 += SendeObjectContent("singleModeDifficult", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Difficult)) + ";";
        sendStr1 += SendeObjectContent("singleModeCrazy", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Crazy)) + ";";
        sendStr1 += SendeObjectContent("doubleMode", MonoSingleton<AndroidCNDataRecord>.Instance.Get2PModeCompletedCount()) + ";";
        sendStr1 += SendeObjectContent("currentCoins", Singleton<PlayerData>.Instance.Gold) + ";";
        sendStr1 += SendeObjectContent("currentPropBall", MonoSingleton<AndroidCNDataRecord>.Instance.GetPlayerBallSkinCount()) + ";";
        // The last pair has no trailing ';', matching the end of the first string.
        sendStr1 += SendeObjectContent("currentPropScene", MonoSingleton<AndroidCNDataRecord>.Instance.GetPlayerTableSkinCount());

        var sendStr2 = string.Empty;
        // Third string: whole seconds since the current scene loaded. The cast truncates, so 12.9
        // is sent as 12.
        sendStr2 += SendeObjectContent("currentStartSecond", (long)Time.timeSinceLevelLoad);


        // The three trailing empty strings leave the last three payload slots blank.
        InlandSdkTools.instance.CustomEventObject("clickPack", sendStr, sendStr1, sendStr2, string.Empty, string.Empty, string.Empty);
    }
    /// <summary>
    /// 领取礼包
    /// </summary>
    /// <param name="packID"></param>
    public static void SendReceivePack(PackageTypeEnum packID, OpenPackageUIEnum uiID, bool isSelf, bool canGet,bool isdouble = false)
    {
        // Same layout as the click event, plus productSort from isSelf and hasDouble from
        // isdouble. It never calls SetClickPackTime, so sumClickCnt is only read here.
        string sendStr = string.Empty;
        sendStr += SendeObjectContent("zeusVersion", sdk_versions) + ";";
        sendStr += SendeObjectContent("packId", (int)packID) + ";";
        sendStr += SendeObjectContent("productSort", isSelf ? 1 : 0) + ";";
        sendStr += SendeObjectContent("uiSort", (int)uiID) + ";";
        sendStr += SendeObjectContent("hasPaid", PurchaserManager.instance.GetAllMonetary() > 0 ? 1 : 0) + ";";
        sendStr += SendeObjectContent("reachRequire", canGet ? 1 : 0) + ";";
        sendStr += SendeObjectContent("hasDouble", isdouble ? 1 : 0);
        string sendStr1 = string.Empty;
        // additionalTime is the whole days from GetNextDayGiftTime to now. TimeSpan.Days truncates
        // toward zero, so 36 hours past gives 1, 36 hours before gives -1, and anything under a
        // day gives 0.
        System.DateTime nextTime = Singleton<PlayerData>.Instance.GetNextDayGiftTime();
        System.DateTime currentTime = System.DateTime.Now;
        System.TimeSpan time = currentTime - nextTime;
        // additionalTime leads the second string only in this event; the other three events start
        // it with sumPaidMoney.
        sendStr1 += SendeObjectContent("additionalTime", time.Days) + ";";
        sendStr1 += SendeObjectContent("sumPaidMoney", PurchaserManager.instance.GetAllMonetary()) + ";";
        sendStr1 += SendeObjectContent("sumClickCnt", Singleton<PlayerData>.Instance.GetClickPackTime(packID.ToString())) + ";";
        sendStr1 += SendeObjectContent("currentStartCnt", Singleton<PlayerData>.Instance.GetAppOpen()) + ";";
        int passCnt1, passCnt2, passCnt3;
        MonoSingleton<AndroidCNDataRecord>.Instance.GetStagePassCountByStar(out passCnt1, out passCnt2, out passCnt3);
        sendStr1 += SendeObjectContent("currentLevel", passCnt1 + passCnt2 + passCnt3) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar3", passCnt3) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar2", passCnt2) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar1", passCnt1) + ";";
        sendStr1 += SendeObjectContent("singleModeEasy", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Easy)) + ";";
        sendStr1 += SendeObjectContent("singleModeSimple", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Normal)) + ";";
        sendStr1 += SendeObjectContent("singleModeDifficult", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Difficult)) + ";";
        sendStr1 += SendeObjectContent("singleModeCrazy", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Crazy)) + ";";
        sendStr1 += SendeObjectContent("doubleMode", MonoSingleton<AndroidCNDataRecord>.Instance.Get2PModeCompletedCount()) + ";";
        sendStr1 += SendeObjectContent("currentCoins", Singleton<PlayerData>.Instance.Gold) + ";";
        sendStr1 += SendeObjectContent("currentPropBall", MonoSingleton<AndroidCNDataRecord>.Instance.GetPlayerBallSkinCount()) + ";";
        sendStr1 += SendeObjectContent("currentPropScene", MonoSingleton<AndroidCNDataRecord>.Instance.GetPlayerTableSkinCount());

        var sendStr2 = string.Empty;
        sendStr2 += SendeObjectContent("currentStartSecond", (long)Time.timeSinceLevelLoad);

        InlandSdkTools.instance.CustomEventObject("receivePack", sendStr, sendStr1, sendStr2, string.Empty, string.Empty, string.Empty);
    }
    /// <summary>
    /// 领取礼包成功
    /// </summary>
    /// <param name="packID"></param>
    public static void SendReceiveSuccess(PackageTypeEnum packID, OpenPackageUIEnum uiID, bool isSelf, bool canGet, bool isdouble = false)
    {
        // Same fields as SendReceivePack except that additionalTime is absent, sent under the
        // receiveSuccess event.
        string sendStr = string.Empty;
        sendStr += SendeObjectContent("zeusVersion", sdk_versions) + ";";
        sendStr += SendeObjectContent("packId", (int)packID) + ";";
        sendStr += SendeObjectContent("productSort", isSelf ? 1 : 0) + ";";
        sendStr += SendeObjectContent("uiSort", (int)uiID) + ";";
        sendStr += SendeObjectContent("hasPaid", PurchaserManager.instance.GetAllMonetary() > 0 ? 1 : 0) + ";";
        sendStr += SendeObjectContent("reachRequire", canGet ? 1 : 0)+";";
        sendStr += SendeObjectContent("hasDouble", isdouble?1:0);
        string sendStr1 = string.Empty;
        sendStr1 += SendeObjectContent("sumPaidMoney", PurchaserManager.instance.GetAllMonetary()) + ";";
        sendStr1 += SendeObjectContent("sumClickCnt", Singleton<PlayerData>.Instance.GetClickPackTime(packID.ToString())) + ";";
        sendStr1 += SendeObjectContent("currentStartCnt", Singleton<PlayerData>.Instance.GetAppOpen()) + ";";
        int passCnt1, passCnt2, passCnt3;
        MonoSingleton<AndroidCNDataRecord>.Instance.GetStagePassCountByStar(out passCnt1, out passCnt2, out passCnt3);
        sendStr1 += SendeObjectContent("currentLevel", passCnt1 + passCnt2 + passCnt3) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar3", passCnt3) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar2", passCnt2) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar1", passCnt1) + ";";
        sendStr1 += SendeObjectContent("singleModeEasy", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Easy)) + ";";
        sendStr1 += SendeObjectContent("singleModeSimple", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Normal)) + ";";
        sendStr1 += SendeObjectContent("singleModeDifficult", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Difficult)) + ";";
        sendStr1 += SendeObjectContent("singleModeCrazy", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Crazy)) + ";";
        sendStr1 += SendeObjectContent("doubleMode", MonoSingleton<AndroidCNDataRecord>.Instance.Get2PModeCompletedCount()) + ";";
        sendStr1 += SendeObjectContent("currentCoins", Singleton<PlayerData>.Instance.Gold) + ";";
        sendStr1 += SendeObjectContent("currentPropBall", MonoSingleton<AndroidCNDataRecord>.Instance.GetPlayerBallSkinCount()) + ";";
        sendStr1 += SendeObjectContent("currentPropScene", MonoSingleton<AndroidCNDataRecord>.Instance.GetPlayerTableSkinCount());

        var sendStr2 = string.Empty;
        sendStr2 += SendeObjectContent("currentStartSecond", (long)Time.timeSinceLevelLoad);

        // The event name is the only thing that tells this payload apart from a receivePack
        // payload without additionalTime.
        InlandSdkTools.instance.CustomEventObject("receiveSuccess", sendStr, sendStr1, sendStr2, string.Empty, string.Empty, string.Empty);
    }
    /// <summary>
    /// 关闭礼包
    /// </summary>
    /// <param name="packID"></param>
    public static void SendClosePack(PackageTypeEnum packID, OpenPackageUIEnum uiID, bool isSelf, bool canGet)
    {
        // Puts uiSort before productSort, the reverse of the receive events, and carries no
        // hasDouble.
        string sendStr = string.Empty;
        sendStr += SendeObjectContent("zeusVersion", sdk_versions) + ";";
        sendStr += SendeObjectContent("packId", (int)packID) + ";";
        sendStr += SendeObjectContent("uiSort", (int)uiID) + ";";
        sendStr += SendeObjectContent("productSort", isSelf ? 1 : 0) + ";";
        sendStr += SendeObjectContent("hasPaid", PurchaserManager.instance.GetAllMonetary() > 0 ? 1 : 0) + ";";
        sendStr += SendeObjectContent("reachRequire", canGet ? 1 : 0);
        string sendStr1 = string.Empty;
        sendStr1 += SendeObjectContent("sumPaidMoney", PurchaserManager.instance.GetAllMonetary()) + ";";
        sendStr1 += SendeObjectContent("sumClickCnt", Singleton<PlayerData>.Instance.GetClickPackTime(packID.ToString())) + ";";
        sendStr1 += SendeObjectContent("currentStartCnt", Singleton<PlayerData>.Instance.GetAppOpen()) + ";";
        int passCnt1, passCnt2, passCnt3;
        MonoSingleton<AndroidCNDataRecord>.Instance.GetStagePassCountByStar(out passCnt1, out passCnt2, out passCnt3);
        sendStr1 += SendeObjectContent("currentLevel", passCnt1 + passCnt2 + passCnt3) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar3", passCnt3) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar2", passCnt2) + ";";
        sendStr1 += SendeObjectContent("challengeModeStar1", passCnt1) + ";";
        sendStr1 += SendeObjectContent("singleModeEasy", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Easy)) + ";";
        sendStr1 += SendeObjectContent("singleModeSimple", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Normal)) + ";";
        sendStr1 += SendeObjectContent("singleModeDifficult", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Difficult)) + ";";
        sendStr1 += SendeObjectContent("singleModeCrazy", MonoSingleton<AndroidCNDataRecord>.Instance.Get1PModeCompletedCount(EGameDifficulty.Crazy)) + ";";
        sendStr1 += SendeObjectContent("doubleMode", MonoSingleton<AndroidCNDataRecord>.Instance.Get2PModeCompletedCount()) + ";";
        sendStr1 += SendeObjectContent("currentCoins", Singleton<PlayerData>.Instance.Gold) + ";";
        sendStr1 += SendeObjectContent("currentPropBall", MonoSingleton<AndroidCNDataRecord>.Instance.GetPlayerBallSkinCount()) + ";";
        sendStr1 += SendeObjectContent("currentPropScene", MonoSingleton<AndroidCNDataRecord>.Instance.GetPlayerTableSkinCount());

        var sendStr2 = string.Empty;
        sendStr2 += SendeObjectContent("currentStartSecond", (long)Time.timeSinceLevelLoad);

        // Sent under closePack with the same three-string layout as the other events.
        InlandSdkTools.instance.CustomEventObject("closePack", sendStr, sendStr1, sendStr2, string.Empty, string.Empty, string.Empty);
    }
}
