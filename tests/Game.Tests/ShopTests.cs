using System;
using System.Collections.Generic;
using System.IO;
using Fight;
using UnityEngine;
using Xunit;

// The shop's features through the host, then its rules in-process (payments that the SDK stand-in never makes).
public class ShopTests
{
    private const string ShopGold = "UIRoot/Middle/ShopUI/BG/Coin/GoldNum = ";

    [Fact]
    public void BallSkinsUnlockAtRandomForGoldAndEquip()
    {
        // Fresh prefs start with 100 gold (see StartTests), which is too little for a random ball
        // skin.
        string poor = HostRun.NewPrefs();
        string refused = HostRun.Play(poor, "click MenuUI/Center/Shop", "click BallObj/RandomSkin");
        Assert.Contains("info = " + (HostRun.Chinese ? "金币不足" : "lack of coin") + "\n", refused);
        // A refused draw must not write any owned-skin list.
        Assert.Null(HostRun.Pref(poor, "GOT_BALL_SKIN_KEY"));

        // 1003 and 1004 owned: the random one can only be 1005
        string prefs = HostRun.NewPrefs();
        HostRun.Save(prefs, "PLAYER_GOLD_KEY", "i", 1000);
        HostRun.Save(prefs, "GOT_BALL_SKIN_KEY", "s", "1001,1003,1004,");
        string output = HostRun.Play(prefs, "click MenuUI/Center/Shop", "click BallObj/RandomSkin", "wait 3");
        // The draw costs 150 (1000 - 150 = 850), and the new skin is equipped at once.
        Assert.Contains(ShopGold + "850\n", output);
        Assert.Equal("1005", HostRun.Pref(prefs, "NEW_BALL_SKIN_KEY"));

        // an owned one picked; the next match starts with it
        string match = HostRun.Play(prefs, "click MenuUI/Center/Shop", "click content/00002/bg", "click BG/Close", "click MenuUI/Center/MultiPlay");
        // Entry 00002 of the owned list equips 1003, replacing 1005, and the choice survives into
        // the match.
        Assert.Equal("1003", HostRun.Pref(prefs, "NEW_BALL_SKIN_KEY"));
        Assert.Contains("pages: FightUI", match);
    }

    [Fact]
    public void TableSkinsUnlockAtRandomForGoldAndEquip()
    {
        string prefs = HostRun.NewPrefs();
        HostRun.Save(prefs, "PLAYER_GOLD_KEY", "i", 1500);
        HostRun.Save(prefs, "GOT_TABLE_SKIN_KEY", "s", "1001,1003,");
        string output = HostRun.Play(prefs, "click MenuUI/Center/Shop", "click ToggleGroup/Field", "click FieldObj/RandomSkin", "wait 3");
        // A table draw costs 1000 (1500 - 1000 = 500).
        Assert.Contains(ShopGold + "500\n", output);
        // With 1001 and 1003 owned, the draw is expected to land on 1004.
        Assert.Equal("1004", HostRun.Pref(prefs, "TABLE_SKIN_KEY"));

        string match = HostRun.Play(prefs, "click MenuUI/Center/Shop", "click ToggleGroup/Field", "click FieldObj/Scroll View/Viewport/Content/content/00002/bg",
            "click BG/Close", "click MenuUI/Center/MultiPlay");
        Assert.Equal("1003", HostRun.Pref(prefs, "TABLE_SKIN_KEY"));
        Assert.Contains("pages: FightUI", match);
    }

    [Fact]
    public void GoldPacksAreListedAndTheSdkRefusesToPay()
    {
        // Opens the gold packs and tries to buy the first; the host's SDK reports a failed
        // payment.
        string output = HostRun.Play(HostRun.NewPrefs(), "click MenuUI/top_right/Coin/BuyGold", "click content/00000/Buy");

        Assert.Contains("00000/GoldCount = 600\n", output);
        Assert.Contains("00003/Buy/Price = ￥68\n", output);
        Assert.Contains("info = " + (HostRun.Chinese ? "购买失败" : "Purchase failed") + "\n", output);
        // Fresh prefs hold 100 gold, so 700 would mean the 600-gold pack was credited anyway.
        Assert.DoesNotContain(ShopGold + "700", output);
    }

    [Fact]
    public void AVideoPaysCoinsOnceThenCoolsDown()
    {
        // Three clicks on the video button: one before the cooldown, one during it, one after
        // waiting 15 seconds.
        string output = HostRun.Play(HostRun.NewPrefs(), "click MenuUI/Center/Shop", "click BallObj/SeeAds",
            "click BallObj/SeeAds", "wait 15", "click BallObj/SeeAds");

        // The first video pays 50 (100 to 150) and starts a 15-second cooldown shown on the
        // button's timer.
        Assert.Contains(ShopGold + "150\n", output);
        Assert.Contains("SeeAds/Timer = 00:15\n", output);
        // During the cooldown the button cannot be clicked, so that click pays nothing.
        Assert.Contains("no button BallObj/SeeAds\n", output);
        // After the wait a second video pays another 50.
        Assert.Contains(ShopGold + "200\n", output);
    }

    // In-process: what reaches the SDK stand-in (its log) while `act` runs.
    internal static string SdkCalls(Action act)
    {
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        // Redirects stderr so only what act logs is returned; the finally restores it even when
        // act throws.
        Console.SetError(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetError(error);
        }
        return log.ToString();
    }

    internal static void Boot()
    {
        // Re-initializes the shared singletons so each in-process test reads config and the
        // current saved prefs.
        ConfigManager.Instance.Initialize();
        PlayerData.Instance.Initialize();
        PurchaserManager.instance.Initialize();
        GameADManager.instance.Initialize();
    }

    [Fact]
    public void AdsAtTheMomentsOfAMatchUntilTheNoAdsSpending()
    {
        Boot();
        // Clears the saved spending total so it counts from 0.
        PlayerPrefs.DeleteKey("key_AllMonetary");
        AdController ads = AdController.Instance;
        Action match = () =>
        {
            ads.FightPauseUIOpen();
            ads.QuitFightByPlayerself();
            ads.GameOver(EGameType.Single, true);
            ads.GameOver(EGameType.Stage, false);
            ads.GameOver(EGameType.Multi, true);
        };

        string shown = SdkCalls(match);
        Assert.Contains("[sdk] openInterstitialAD pause\n", shown);
        Assert.Contains("[sdk] showInterstitialVideoAd home\n", shown);
        Assert.Contains("[sdk] showInterstitialVideoAd success\n", shown);
        Assert.Contains("[sdk] showInterstitialVideoAd failed\n", shown);
        Assert.Contains("[sdk] showInterstitialVideoAd end\n", shown);

        PurchaserManager.instance.OnPurchaseSuccess("com.airhockey.gold2");
        PurchaserManager.instance.OnPurchaseSuccess("com.airhockey.gold2");
        // Two gold2 purchases add 12 each, 24 in all; ads still show, so NOAD_MONETARY is above
        // 24.
        Assert.Equal(24, PurchaserManager.instance.GetAllMonetary());
        Assert.Contains("[sdk] openInterstitialAD pause\n", SdkCalls(match));

        // A gold1 purchase lifts spending to at least the threshold, which closes the banner.
        Assert.Contains("[sdk] closeBannerAD\n", SdkCalls(() => PurchaserManager.instance.OnPurchaseSuccess("com.airhockey.gold1")));
        Assert.True(PurchaserManager.instance.GetAllMonetary() >= PurchaserManager.NOAD_MONETARY);
        string after = SdkCalls(match);
        Assert.DoesNotContain("openInterstitialAD", after);
        Assert.DoesNotContain("showInterstitialVideoAd", after);
    }

    [Fact]
    public void FirstPurchaseOfAPackIsDoubled()
    {
        Boot();
        StoreGoldData pack = ConfigManager.Instance.StoreGoldData.GetData(1001);
        // Clears the pack's double flag so the next purchase counts as its first.
        PlayerPrefs.DeleteKey("key_double_product_" + pack.ProductId);
        ShopUI_GoldItem item = GameObject.Find("GoldItem").GetComponent<ShopUI_GoldItem>();
        item.InitItem(null, pack);
        int gold = PlayerData.Instance.Gold;
        int spent = PurchaserManager.instance.GetAllMonetary();

        for (int i = 0; i < 2; i++)
        {
            item.Btn_Buy.onClick.Invoke();
            PurchaserManager.instance.OnPurchaseSuccess(pack.ProductId);
        }

        // The first purchase pays double and the second pays normal: 2 + 1 = 3 packs. For example,
        // 600 GoldNum gives +1800.
        Assert.Equal(gold + 3 * pack.GoldNum, PlayerData.Instance.Gold);
        // Spending counts both prices, neither doubled.
        Assert.Equal(spent + 2 * (int)pack.Price0, PurchaserManager.instance.GetAllMonetary());
    }

    [Fact]
    public void RandomSkinFollowsTheWeightsOfTheSkinsNotOwned()
    {
        ConfigManager.Instance.Initialize();
        List<uint> owned = new List<uint> { 1001, 1004 };
        List<BallSkin> skins = ConfigManager.Instance.BallSkin.GetDataList();
        RandomSet<BallSkin> candidates = new RandomSet<BallSkin>();
        for (int i = 0; i < skins.Count; i++)
        {
            // as the ball page: the skins not owned whose weight (Priority) is above 0
            if (!owned.Contains(skins[i].ID) && skins[i].Weight > 0)
            {
                // Adds by the skin's index in the full list, so RandomIndexs returns positions in
                // skins.
                candidates.Add(i, skins[i]);
            }
        }
        Dictionary<uint, int> picks = new Dictionary<uint, int> { { 1003, 0 }, { 1005, 0 } };

        for (int n = 0; n < 2000; n++)
        {
            // Any picked ID other than 1003 or 1005 would throw here, as it is not a key in picks.
            picks[skins[candidates.RandomIndexs(1)[0]].ID]++;
        }

        Assert.Equal(2000, picks[1003] + picks[1005]);
        // Over 2000 draws, 1003 must outweigh 1005 by more than five to one, yet 1005 must still
        // appear.
        Assert.True(picks[1003] > 5 * picks[1005], picks[1003] + " : " + picks[1005]);
        Assert.True(picks[1005] > 0);
    }
}
