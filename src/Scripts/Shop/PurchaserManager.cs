/*
 * Holds the StoreGoldData rows as Product records keyed by product id, passes buys and redemption
 * codes to InlandSdkTools, and takes the results back from the SDK side. Initialize must run
 * first, or every lookup gives null. A buy's callback waits under its product id.
 * OnPurchaseSuccess hands the product to it, or grants the gold itself when none waits, then adds
 * the price to a running total in PlayerPrefs and notifies listeners and MessageCenter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Gold packs bought with real money through the SDK (InlandSdkTools); keeps the total spent
public class PurchaserManager
{
    // total spent (yuan) from which passive ads stop (GameADManager.NoAds)
    public const int NOAD_MONETARY = 30;
    private const string KEY_ALL_MONETARY = "key_AllMonetary";

    private static PurchaserManager _instance;
    public static PurchaserManager instance
    {
        // Created on the first access.
        get { return _instance ?? (_instance = new PurchaserManager()); }
    }

    public static event Action eventUpdateAllMonetary;

    private Dictionary<string, Product> _products = new Dictionary<string, Product>();
    private Dictionary<string, Action<Product>> _buyCallbacks = new Dictionary<string, Action<Product>>();

    public void Initialize()
    {
        // Cleared so that a second call rebuilds the table; rows that share a product id leave the
        // last one.
        _products.Clear();
        foreach (StoreGoldData data in Singleton<ConfigManager>.Instance.StoreGoldData.GetDataList())
        {
            _products[data.ProductId] = new Product { productId = data.ProductId, price = data.Price0,
                productName = data.productName, productDesc = data.productDesc };
        }
    }

    public int GetAllMonetary()
    {
        return PlayerPrefs.GetInt(KEY_ALL_MONETARY, 0);
    }

    public Product GetProductsByID(string id)
    {
        Product product;
        _products.TryGetValue(id, out product);
        return product;
    }

    public void BuyProductID(string id, Action<Product> onBought)
    {
        // A second buy of the same id before its result replaces the first callback, which is then
        // never called.
        _buyCallbacks[id] = onBought;
        // An unknown id gives null here, and that null is passed on to the SDK as it is.
        InlandSdkTools.instance.BuyProduct(GetProductsByID(id));
    }

    public void OnPurchaseSuccess(string productId)
    {
        Product product = GetProductsByID(productId);
        // An id not in the table is ignored: no gold, no callback, and nothing added to the total.
        if (product == null)
        {
            return;
        }
        Action<Product> onBought;
        if (_buyCallbacks.TryGetValue(productId, out onBought))
        {
            // Removed before it runs, so each callback fires at most once.
            _buyCallbacks.Remove(productId);
            onBought(product);
        }
        else
        {
            GivePack(productId); // paid earlier (CheckPayCallBack): no page waits for it
        }
        // The cast truncates: a price of 6.0 adds 6, and 0.99 adds 0.
        PlayerPrefs.SetInt(KEY_ALL_MONETARY, GetAllMonetary() + (int)product.price);
        if (eventUpdateAllMonetary != null)
        {
            eventUpdateAllMonetary();
        }
        MessageCenter.Instance.SendNotification((uint)MessageID.UpdateShopRMBConsume);
    }

    public void OnPurchaseFailed(string msg)
    {
        // A failure drops every waiting callback, not only the failed product's.
        _buyCallbacks.Clear();
        ShowHint("购买失败", "Purchase failed");
    }

    public void CheckPayCallBack(string productId)
    {
        OnPurchaseSuccess(productId);
    }

    public void UseRedemptionCode(string code)
    {
        InlandSdkTools.instance.UseCDKEY(code);
    }

    public void UseRedemptionSuccess(string productId)
    {
        GivePack(productId);
        UIManager.Instance.CloseGameUI("CDKeyUI");
    }

    public void UseRedemptionFailed(string msg)
    {
        ShowHint("兑换失败", "Redemption failed");
    }

    private void GivePack(string productId)
    {
        // Searches the config list directly, so it does not need Initialize. With no matching row
        // it gives nothing.
        StoreGoldData pack = Singleton<ConfigManager>.Instance.StoreGoldData.GetDataList().Find(d => d.ProductId == productId);
        if (pack != null)
        {
            Singleton<PlayerData>.Instance.AddGold(pack.GoldNum);
        }
    }

    private void ShowHint(string chinese, string english)
    {
        // Only EAppLanguage.English shows the English text; every other language shows the Chinese
        // one.
        Singleton<HintManager>.Instance.ShowHint(Main.AppLanguage == EAppLanguage.English ? english : chinese);
    }
}
