// Stand-ins for the sign-in and ad services (Google Play Games, Google Mobile Ads, Vungle): none
// can be had here, so each call only logs, through Debug.Log, what it would do or show.
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static void Activate() { Debug.Log("sign-in platform activated"); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener { }

    public interface AppStateClient
    {
        void LoadState(int slot, OnStateLoadedListener listener);
        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Misc
    {
        public static T CheckNotNull<T>(T value)
        {
            if (value == null) throw new System.ArgumentNullException();
            return value;
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public void Show() { Debug.Log("ad: banner shown"); }
        public void Hide() { Debug.Log("ad: banner hidden"); }
    }

    public class InterstitialAd
    {
        public void Show() { Debug.Log("ad: interstitial shown"); }
    }
}

public static class Vungle
{
    public static void playAd(bool incentivized, string user) { Debug.Log("ad: video played"); }
}
