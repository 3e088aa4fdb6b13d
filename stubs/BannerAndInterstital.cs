// Stand-in for the ad service: no ad network is here. It keeps and logs whether a banner shows, and
// a video for coins grants nothing.
using UnityEngine;

public class BannerAndInterstital : MonoBehaviour
{
    public static BannerAndInterstital Instance;

    public bool bannerShown;

    void Awake()
    {
        Instance = this;
    }

    public void ShowBanner()
    {
        bannerShown = true;
        Debug.Log("banner shown");
    }

    public void HideBanner()
    {
        bannerShown = false;
        Debug.Log("banner hidden");
    }

    public void WatcUnityAdsVideoForCoins()
    {
        Debug.Log("no ad network here: no video, no coins");
    }
}
