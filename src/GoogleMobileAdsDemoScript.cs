using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The ad script on the "forADD" object. The banner and interstitial are made in Awake, so a
/// Start in the same frame can already reach them.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    BannerView bannerView;
    InterstitialAd interstitial;

    void Awake()
    {
        bannerView = new BannerView();
        interstitial = new InterstitialAd();
    }

    public void showB()
    {
        bannerView.Show();
    }

    public void HideBannerAds()
    {
        bannerView.Hide();
    }

    public void showI()
    {
        interstitial.Show();
    }

    public void showStartUpIntertioal()
    {
        interstitial.Show();
    }
}
