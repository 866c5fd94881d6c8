// Stand-in for the phone's SDK behind UnityPlayer.currentActivity (the Java side InlandSdkTools calls):
// feature switches answer yes, a reward video is ready and is watched to its end, ads and events are logged
// ("[sdk] ..."), billing answers unpaid (pay and useCDKEY always fail). Callbacks go to the object "InlandSdk" through
// send-message on a later frame, never inside the call.
using System.Collections.Generic;

namespace UnityEngine
{
    internal sealed class PhoneSdk : AndroidJavaObject
    {
        internal static readonly PhoneSdk Activity = new PhoneSdk();

        private readonly List<Callback> _pending = new List<Callback>();

        private PhoneSdk()
            : base("com.unity3d.player.UnityPlayerActivity")
        {
            EngineHost.Tick += Deliver;
        }

        internal override object Invoke(string methodName, object[] args)
        {
            Debug.Log("[sdk] " + methodName + (args.Length == 0 ? "" : " " + string.Join(", ", args)));
            switch (methodName)
            {
                // Feature switches and "is it there" questions.
                case "includeAD":
                case "showState":
                case "showBuy":
                case "showMarket":
                case "showADTip":
                case "hasNative":
                    return true;
                // 3 = the video of that type is loaded.
                case "hasAwardVideoAD":
                    return 3;
                case "openAwardVideoAD":
                    Later("ShowAwardVideoCallBack", (string)args[0]);
                    Later("AwardVideoClose", (string)args[0]);
                    return true;
                // Billing: nothing is ever paid.
                case "pay":
                    Later("OnPurchaseFailed", (string)args[1]);
                    return null;
                case "useCDKEY":
                    Later("UseRedemptionFailed", (string)args[0]);
                    return null;
                case "gotoMarket":
                    Later("GotoMarketCallBack", "");
                    return null;
                // The share sheet takes the phone away from the game until the host returns.
                case "share":
                    Later(null, null);
                    return null;
                case "exit":
                    Application.Quit();
                    return null;
                case "GetSDKVersion":
                    return "1.0";
                // The clipboard takes the text; QQ is not installed.
                case "copyContent":
                    return true;
                case "skipQQChat":
                    return false;
                // Accepted and logged: custom events, banners, interstitials, native ads.
                case "CustomEvent":
                case "CustomEventObject":
                case "openBannerADBottom":
                case "closeBannerAD":
                case "openInterstitialAD":
                case "showInterstitialVideoAd":
                case "showNativeAd":
                case "hideNativeAd":
                case "setNativeAdSize":
                    return null;
                default:
                    return base.Invoke(methodName, args);
            }
        }

        // method null = the app goes to the background.
        private void Later(string method, string arg)
        {
            _pending.Add(new Callback { Frame = Time.frameCount, Method = method, Arg = arg });
        }

        private void Deliver()
        {
            List<Callback> due = _pending.FindAll(c => c.Frame < Time.frameCount);
            _pending.RemoveAll(c => c.Frame < Time.frameCount);
            foreach (Callback callback in due)
            {
                if (callback.Method == null)
                {
                    EngineHost.Away();
                    continue;
                }
                GameObject sdk = EngineHost.FindByPath("InlandSdk");
                if (sdk == null)
                {
                    Debug.Log("[sdk] SendMessage: object InlandSdk not found (" + callback.Method + ")");
                    continue;
                }
                sdk.SendMessage(callback.Method, callback.Arg);
            }
        }

        private struct Callback
        {
            public int Frame;
            public string Method;
            public string Arg;
        }
    }
}
