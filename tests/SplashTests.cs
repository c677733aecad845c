/*
 * Tests the SplashScreen scene through the Play base class. Each test opens the scene, optionally
 * with saved PlayerPrefs, and calls handlers by name with Do. Time is moved on with Engine.Frame
 * or Engine.Run. The tests then check which objects are on, which audio is playing, the stored
 * prefs, the log text and the loaded scene. Statics such as PlayerPrefs, Time.timeScale and
 * Application.internetReachability are set before the call that reads them, so the order of the
 * setup lines matters.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SplashTests : Play
{
    [Fact]
    public void FirstRunSetsDefaultsAndShowsTheBannerAfterHalfASecond()
    {
        // DeleteAll makes this a first run, so the scene has to write its defaults. Setting
        // timeScale to 0 lets the test show that starting the scene puts it back to 1.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 0;
        Host.Start("SplashScreen");
        Engine.Frame();
        // The pairs are sorted ordinally so the expected string does not depend on the order the
        // scene writes them. Capitals sort before lower case, which is why FCheck and FTilt come
        // first.
        Assert.Equal("FCheck=50 FTilt=1 allSound=1 allTild=1 control123=1 sound1=0 soundImage=0 tildImage=0",
            string.Join(" ", PlayerPrefs.all.Select(p => p.Key + "=" + p.Value).OrderBy(p => p, StringComparer.Ordinal)));
        Assert.Equal(1, Time.timeScale);
        Assert.True(On("r3") && !On("r4") && On("r1") && On("splash"));
        Assert.False(On("option") || On("nointernet"));
        Assert.True(Playing("bgMusic"));
        Assert.Contains("sign-in: not available", log.ToString());
        // Running 0.46 s and then 0.04 s brackets the half-second banner delay: nothing is shown
        // at 0.46 s, and the banner is shown by 0.50 s.
        Engine.Run(0.46f);
        Assert.DoesNotContain("banner shown", log.ToString());
        Engine.Run(0.04f);
        Assert.Contains("ad: banner shown", log.ToString());
    }

    [Fact]
    public void SavedTiltAndSoundIconsAreRestored()
    {
        // The arguments after the scene name are alternating pref keys and values.
        Open("SplashScreen", "FTilt", 1, "FCheck", 50, "allTild", 1, "tildImage", 1, "allSound", 1, "soundImage", 1);
        Assert.True(On("r4") && !On("r3") && !On("r1"));
        Assert.Equal("volOffText", Image("r2"));
        Assert.False(Playing("bgMusic"));
    }

    [Fact]
    public void OptionsPanelOpensAndCloses()
    {
        Open("SplashScreen");
        Do("OptionClick");
        Assert.True(On("option") && !On("splash") && Playing("buttonClick"));
        Do("goToSplash");
        Assert.True(!On("option") && On("splash"));
    }

    [Fact]
    public void SoundButtonStopsAndPlaysTheMusic()
    {
        Open("SplashScreen");
        Do("soundOnOff");
        Assert.False(Playing("bgMusic") || On("r1"));
        Assert.Equal("volOffText", Image("r2"));
        // After one press all three sound prefs read 1. After the second press, sound1 and
        // soundImage go back to 0 while allSound stays 1.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "sound1", "soundImage", "allSound" }.Select(PlayerPrefs.GetInt));
        Do("soundOnOff");
        Assert.True(Playing("bgMusic") && On("r1") && Playing("buttonClick"));
        Assert.Equal("volOnText", Image("r2"));
        Assert.Equal(new[] { 0, 0, 1 }, new[] { "sound1", "soundImage", "allSound" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void TiltButtonSwitchesBetweenTiltAndArrows()
    {
        Open("SplashScreen", "FTilt", 1, "control123", 1);
        Do("tiltOnOff");
        Assert.True(On("r4") && !On("r3"));
        // control123 flips from 1 to 0 and back to 1, tildImage always holds the opposite value,
        // and allTild stays 1.
        Assert.Equal(new[] { 0, 1, 1 }, new[] { "control123", "tildImage", "allTild" }.Select(PlayerPrefs.GetInt));
        Do("tiltOnOff");
        Assert.True(On("r3") && !On("r4"));
        Assert.Equal(new[] { 1, 0, 1 }, new[] { "control123", "tildImage", "allTild" }.Select(PlayerPrefs.GetInt));
    }

    /// <summary>
    /// Reads interactable from BT1 through BT6, so each Assert.All below covers all six buttons.
    /// </summary>
    static bool[] Buttons() { return Enumerable.Range(1, 6).Select(i => Get<Button>("BT" + i).interactable).ToArray(); }

    [Fact]
    public void CoinsButtonAddsTwentyFiveOrDisablesTheButtonsWhenTheRequestFails()
    {
        // The first coin request raises 10 to 35. After status is set to 500, the balance stays 35
        // and all six buttons stay disabled until NetMsgClose.
        using (var proxy = new Proxy())
        {
            Open("SplashScreen", "TotalMoney", 10f);
            Do("CoinClick");
            // The balance is checked only after one more frame has run.
            Engine.Frame();
            Assert.Equal(35, Money);
            Assert.All(Buttons(), Assert.True);
            proxy.status = 500;
            Do("CoinClick");
            Engine.Frame();
            Assert.Equal(35, Money);
            Assert.All(Buttons(), Assert.False);
            Do("NetMsgClose");
            Assert.All(Buttons(), Assert.True);
        }
    }

    [Fact]
    public void FreeCoinsVideoNeedsTheNetworkAndDisablesItsButtonForTenSeconds()
    {
        Open("SplashScreen");
        // Reachability is set before the click; with NotReachable the click shows nointernet and
        // writes no video line to the log.
        Application.internetReachability = NetworkReachability.NotReachable;
        Do("freecoinss");
        Assert.True(On("nointernet"));
        Assert.DoesNotContain("video", log.ToString());
        Do("okok");
        Assert.False(On("nointernet"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Do("freecoinss");
        Assert.Contains("ad: video played", log.ToString());
        Assert.False(Get<Button>("btndis").interactable);
        // Running 9.9 s and then 0.1 s brackets the ten seconds for which btndis stays
        // non-interactable.
        Engine.Run(9.9f);
        Assert.False(Get<Button>("btndis").interactable);
        Engine.Run(0.1f);
        Assert.True(Get<Button>("btndis").interactable);
    }

    [Fact]
    public void PlayLoadsTheGarageWhenTheFrameEnds()
    {
        Open("SplashScreen");
        Do("PlayClick");
        // The scene does not change during the click itself; Choose_Truck is loaded only on the
        // following frame.
        Assert.Equal("SplashScreen", Engine.scene);
        Engine.Frame();
        Assert.Equal("Choose_Truck", Engine.scene);
    }

    [Fact]
    public void LinksOpenTheirPagesAndTheOtherButtonsClick()
    {
        Open("SplashScreen");
        var shown = new StringWriter();
        // Console output is captured so the URLs opened by the two handlers can be matched as
        // text.
        Console.SetOut(shown);
        Do("RateClick", "PrivacyPolicyClick");
        Assert.Contains("open https://play.google.com/store/apps/details?id=", shown.ToString());
        Assert.Contains("open http://gamaxgames.com/Dalnemex_Games_Privacy_policy.php", shown.ToString());
        // With tildImage set to 1, StoreClick shows r4 and hides r3.
        PlayerPrefs.SetInt("tildImage", 1);
        Do("StoreClick");
        Assert.True(On("r4") && !On("r3"));
        foreach (string handler in new[] { "ScoreUsClick", "GameCenterClick", "tildOnOff" })
        {
            // buttonClick is stopped before each handler, so the assertion only sees a play
            // started by that handler; the handler name is the failure message.
            Get<AudioSource>("buttonClick").Stop();
            Do(handler);
            Assert.True(Playing("buttonClick"), handler);
        }
    }

    [Fact]
    public void ButtonsAreSilentWhenSoundIsOff()
    {
        // With soundImage set to 1, none of the five handlers may play buttonClick.
        Open("SplashScreen", "FCheck", 50, "soundImage", 1);
        Do("OptionClick", "goToSplash", "ScoreUsClick", "RateClick", "StoreClick");
        Assert.False(Playing("buttonClick"));
    }

    [Fact]
    public void BackgroundTakesItsParentsSizeEveryFrame()
    {
        Open("SplashScreen");
        var screen = Get<RectTransform>("Screen");
        // Background starts 1280 wide. After Screen is resized to 800×600, it matches that size
        // one frame later.
        Assert.Equal(1280, Get<RectTransform>("Background").sizeDelta.x);
        screen.sizeDelta = new Vector2(800, 600);
        Engine.Frame();
        Assert.Equal(new[] { 800f, 600f }, new[] { Get<RectTransform>("Background").sizeDelta.x, Get<RectTransform>("Background").sizeDelta.y });
    }
}
