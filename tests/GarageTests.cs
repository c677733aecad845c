/*
 * Drives the truck garage scene and the mode chooser that follows it. Shown names the trucks the
 * selector has active, and Locks lists which of trucks 3 to 7 show both a lock and a price, so
 * each browse step can be checked as one visible truck with its lock state. Unlocks are paid from
 * the saved TotalMoney and recorded as unlockedCarN. Play loads the mode chooser, which saves
 * location and mode and then loads the drive.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : Play
{
    static string Shown() { return string.Join(" ", Script<SelectCar>().GOList.Where(t => t.activeSelf).Select(t => t.name)); }
    /// <summary>
    /// Range(3, 5) yields indexes 3 through 7, joined with spaces; an empty string means none of
    /// them shows as locked.
    /// </summary>
    static string Locks() { return string.Join(" ", Enumerable.Range(3, 5).Where(i => On("lock" + i) && On("carprice" + i))); }

    [Fact]
    public void BrowsingShowsOneTruckAndWrapsAtBothEnds()
    {
        // The high score of 1234.6 is shown rounded, as 1235.
        Open("Choose_Truck", "highScore", 1234.6f, "TotalMoney", 50f);
        Assert.Equal(new[] { "1235", "50" }, new[] { Text("fullscore"), Text("fullMoney") });
        Assert.Equal("truck1", Shown());
        // Browsing left from the first truck wraps to truck7, which starts locked, and the saved
        // choice is the truck's number less one, here 6.
        Do("getLeftHit");
        Assert.Equal("truck7", Shown());
        Assert.Equal("7", Locks());
        Assert.Equal(6, PlayerPrefs.GetInt("carSelected111"));
        Do("getRightHit");
        Assert.Equal("truck1", Shown());
        Assert.Equal("", Locks());
        // A held key moves the selection only once: two frames with right down still show just
        // truck2, and each later press moves one more.
        Input.Press("right");
        Engine.Frame();
        Engine.Frame();
        Input.Release("right");
        Assert.Equal("truck2", Shown());
        Input.Press("right");
        Engine.Frame();
        Assert.Equal("truck3", Shown());
        Assert.Equal("3", Locks());
        Input.Press("left");
        Engine.Frame();
        Assert.Equal("truck2", Shown());
    }

    [Fact]
    public void UnlockTakesThePriceOnlyWhenThereAreEnoughCoins()
    {
        // 6000 coins cover the third truck, which costs 5000 and leaves 1000, and the unlock is
        // saved.
        Open("Choose_Truck", "TotalMoney", 6000f);
        Do("getRightHit", "getRightHit", "unlockThirdCar");
        Assert.True(On("alert1"));
        Do("yesCutCarMoney");
        Assert.Equal(1000, Money);
        Assert.Equal("1000", Text("fullMoney"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedCar3"));
        Assert.False(On("alert1") || On("lock3") || On("carprice3"));
        // With 1000 left the fourth truck is not bought: money and unlockedCar4 stay unchanged,
        // its lock stays, and the alert still closes.
        Do("getRightHit", "unlockForthCar", "yesCutCarMoney");
        Assert.Equal(1000, Money);
        Assert.Equal(0, PlayerPrefs.GetInt("unlockedCar4"));
        Assert.True(On("lock4") && !On("alert1"));
        Do("unlockFifthCar");
        Assert.True(On("alert1"));
        // Declining closes the alert without a purchase.
        Do("noBackCar");
        Assert.False(On("alert1"));
    }

    [Fact]
    public void UnlockedTrucksStayUnlockedWhenBrowsedAgain()
    {
        // A saved unlockedCar3 hides truck3's lock on arrival, while truck4 stays locked.
        Open("Choose_Truck", "unlockedCar3", 1);
        Do("getRightHit", "getRightHit");
        Assert.Equal("", Locks());
        Do("getRightHit");
        Assert.Equal("4", Locks());
    }

    [Fact]
    public void PlayStartsOnlyAnUnlockedTruck()
    {
        Open("Choose_Truck");
        // Play on the locked truck3 leaves the scene unchanged; on truck2 it loads Choose_Mode and
        // saves 1, again the number less one.
        Do("getRightHit", "getRightHit", "getPlayHit");
        Engine.Frame();
        Assert.Equal("Choose_Truck", Engine.scene);
        Do("getLeftHit", "getPlayHit");
        Engine.Frame();
        Assert.Equal("Choose_Mode", Engine.scene);
        Assert.Equal(1, PlayerPrefs.GetInt("carSelected111"));
        // unlockedCar7 makes the last truck, reached by wrapping left, playable.
        Open("Choose_Truck", "unlockedCar7", 1);
        Do("getLeftHit", "getPlayHit");
        Engine.Frame();
        Assert.Equal("Choose_Mode", Engine.scene);
    }

    [Fact]
    public void BackShowsAnInterstitialAndLoadsTheTitleScreen()
    {
        Open("Choose_Truck");
        Do("goSplash");
        // The interstitial can only be seen here as its log line.
        Assert.Contains("ad: interstitial shown", log.ToString());
        Engine.Frame();
        Assert.Equal("SplashScreen", Engine.scene);
    }

    [Fact]
    public void ModeChoiceSavesPlaceAndModeAndLoadsTheDrive()
    {
        Open("Choose_Mode");
        // Choosing location 3 plays the click sound, and mode 2 then loads WaterTrack with both
        // choices saved; one frame later exactly one Rev_car2 and one Enemy_bus exist.
        Do("selectLocation 3");
        Assert.True(Playing("buttonClick"));
        Do("selectMode 2");
        Engine.Frame();
        Assert.Equal("WaterTrack", Engine.scene);
        Assert.Equal(new[] { 3, 2 }, new[] { "PlayerLocation", "PlayerMode" }.Select(PlayerPrefs.GetInt));
        Engine.Frame();
        Assert.Equal(new[] { 1, 1 }, new[] { Count("Rev_car2"), Count("Enemy_bus") });
    }
}
