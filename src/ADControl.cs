/*
 * Wraps the TGSDK ad service. Awake turns debug mode off and starts initialization. Start
 * registers the SDK callbacks and preloads ads. ShowAd plays the configured ad unit only when the
 * SDK reports it ready. Closing an ad calls AwardADShowCallback, which callers assign just before
 * ShowAd so that the close event triggers their reward.
 */
using UnityEngine;
using Together;
using System;
public class ADControl : MonoBehaviour
{
    public Action AwardADShowCallback;
    private void Awake()
    {
        TGSDK.SetDebugModel(false);
        TGSDK.SDKInitFinishedCallback = (string msg) => {
        };
        TGSDK.Initialize("YOUR_TGSDK_APP_ID");
    }
    void Start()
    {
        PreloadAd();
    }
    public void ShowAd()
    {
        string adid = "YOUR_AD_UNIT_ID";
        // When the ad is not ready nothing happens, so no close event fires and
        // AwardADShowCallback is not called.
        if (TGSDK.CouldShowAd(adid))
        {
            TGSDK.ShowAd(adid);
        }
    }

    private void PreloadAd()
    {
        TGSDK.InterstitialVideoLoadedCallback = (string ret) => {
        };
        TGSDK.InterstitialLoadedCallback = (string ret) =>
        {
        };
        TGSDK.AwardVideoLoadedCallback = (string msg) => {
        };
        //广告展示成功
        TGSDK.AdShowSuccessCallback = (string scene, string msg) =>
        {
        };
        //广告展示失败
        TGSDK.AdShowFailedCallback = (string scene, string msg ,string err) =>
        {
        };
        //关闭广告，award代表广告是否有效完成
        TGSDK.AdCloseCallback = (string scene, string msg, bool award) =>
        {
            AwardADShowCallback();
        };
        //广告点击
        TGSDK.AdClickCallback = (string scene, string msg) =>
        {
        };

        TGSDK.PreloadAd();
    }
}
