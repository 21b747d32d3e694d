/*
 * Static helpers. AdShowing starts an ad through SDKReklam only when SDKReklam.Inet is set and
 * ImmersvSDK reports one ready, and AdLoading requests another ad for the same placement.
 */
using UnityEngine;
public static class Reklam_Show
{

    #region monobehaviour

    static void Start()
    {
    }

    static void Update()
    {
    }

    #endregion

    #region static methods

    public static void AdShowing()
    {
        Debug.Log("aaaa");
        if (SDKReklam.Inet) {
            
            if (Immersv.ImmersvSDK.Ads.IsAdReady) {
                SDKReklam.ShowAd();
                Debug.Log("show");
            }
        }
    }

    public static void AdLoading() {
        Immersv.ImmersvSDK.Ads.LoadAd(SDKReklam.PLACEMENT_ID);
    }

    #endregion
}
