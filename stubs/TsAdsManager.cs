// Stand-in for the ads manager (interstitial, video and Chartboost ads, and the store's rate page): it
// shows no ad and opens no page, and prints what was asked.
using UnityEngine;

public static class TsAdsManager
{
	public static void ShowAdmobInterstitial() => Engine.Log("ad: interstitial");
	public static void ShowUnityAd() => Engine.Log("ad: video");
	public static void ShowChartboost() => Engine.Log("ad: chartboost");
	public static void RateUs() => Engine.Log("ad: rate page");
}
