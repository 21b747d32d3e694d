/*
 * Holds the SDK ids and shared ad flags. PrepareSDK attaches its success handler before calling
 * Init, so the ready and complete handlers and the first ad request are set up only after
 * initialization succeeds. ShowAd does nothing before init; otherwise it starts a ready ad or
 * requests one and sets shouldStartAd. It also makes sure each completed ad leads to a new
 * request.
 */
using Immersv;
using UnityEngine;

public static class SDKReklam
{
    public const string APP_ID = "YOUR_APP_ID";
    public const string PLACEMENT_ID = "YOUR_PLACEMENT_ID";

    public static bool Inet;
    public static bool shouldStartAd = false;

    public static void PrepareSDK()
    {
        Debug.Log("adsasd");
        ImmersvSDK.OnInitSuccess += () => {
            Debug.Log("Success");
            ImmersvSDK.Ads.OnAdReady += () => {
                shouldStartAd = false;
                Debug.Log("ad is ready");
            };
            ImmersvSDK.Ads.OnAdComplete += (AdViewResult result) => {
                shouldStartAd = true;
            };
            ImmersvSDK.Ads.LoadAd(PLACEMENT_ID);
            Debug.Log("sssss");
        };
        // The OnInitSuccess handler is already attached, so it is in place whenever Init reports
        // success.
        ImmersvSDK.Init(APP_ID);
    }

    public static void ShowAd()
    {
        Debug.Log("inside of showad");
        if (!ImmersvSDK.IsInit) {
            return;
        }
        if (ImmersvSDK.Ads.IsAdReady) {
            ImmersvSDK.Ads.StartAd();
            Debug.Log("started");
        } else {
            shouldStartAd = true;
            Debug.Log("ad is not ready ");
            ImmersvSDK.Ads.LoadAd(PLACEMENT_ID);
        }
        // One reload handler, however often ShowAd runs.
        ImmersvSDK.Ads.OnAdComplete -= ReloadAd;
        ImmersvSDK.Ads.OnAdComplete += ReloadAd;
    }

    static void ReloadAd(AdViewResult result)
    {
        ImmersvSDK.Ads.LoadAd(PLACEMENT_ID);
    }
}
