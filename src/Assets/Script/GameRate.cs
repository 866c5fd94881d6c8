using UnityEngine;
using System;

public class GameRate : MonoBehaviour
{
    public bool needTips;

    public GameRate()
    {

    }

    public void OnClicked()
    {
        openAPPinMarket(Application.identifier);
    }

    private void openAPPinMarket(string appid)
     {
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");  
        AndroidJavaClass uri = new AndroidJavaClass("android.net.Uri"); 
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");  
        AndroidJavaObject URL_Str = new AndroidJavaObject("java.lang.String",new object[]{ "market://details?id="+appid});   
        // Uri.parse turns the market link into the intent's data, so Android picks an installed
        // app that handles market links. If no such app exists, startActivity throws into the
        // catch below.
        AndroidJavaObject myIntent = new AndroidJavaObject("android.content.Intent",new object[]{ intentClass.GetStatic<AndroidJavaObject>("ACTION_VIEW"),uri.CallStatic<AndroidJavaObject>("parse", URL_Str) });  
        try
        {
            currentActivity.Call("startActivity", myIntent);
        }
        catch (Exception e)
        {
            //当市场不存在时，访问google play网站
            string desc_url = "https://play.google.com/store/apps/details?id=" + appid;
            Application.OpenURL(desc_url);
        }
    }

    private void GoToAppStore()
	{
		var str =  string.Format("itms-apps://itunes.apple.com/cn/app/id{0}?mt=8&action=write-review", "YOUR_APP_ID");
		Application.OpenURL(str);
	}
}
