/*
 * Runs the main menu. On start it resets the time scale, activates Google Play Games sign-in,
 * applies first-run defaults for tilt and sound, redraws the toggles from stored preferences, and
 * shows a banner half a second later. Settings live in PlayerPrefs, where "soundImage" 1 means
 * muted; every click handler checks it before playing the click through the "forSound" object's
 * BGSound. Two coroutines test connectivity with a web request and add 100 or 25 to "TotalMoney"
 * on success, while the free-coin button plays a video ad and stays disabled for ten seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SplashScript : MonoBehaviour
{


    public Canvas option;
    public Canvas splash;


    public RawImage r1;
    public RawImage r2;

    public Texture volOnIcon;
    public Texture volOffIcon;
    public Texture volOnText;
    public Texture volOffText;

    public RawImage r3;
    public RawImage r4;

    public Texture tiltOnIcon;
    public Texture tiltOffIcon;
    public Texture arrowOnIcon;
    public Texture arrowOffIcon;
    int addCount = 0;

    public Button BT1;
    public Button BT2;
    public Button BT3;
    public Button BT4;
    public Button BT5;
    public Button BT6;


    public Canvas nointernet;
    public Button btndis;
    public bool b1 = true;
    // Use this for initialization  
    void Start()
    {
        // Restores normal time because WaitForSeconds in DisplayAds and discoin runs on scaled
        // time and would never finish if the scale were left at 0.
        Time.timeScale = 1;
        nointernet.enabled = false;


        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
            }
        });

        // A missing key reads 0, so this runs only on first launch. tiltOnOff sees "control123" as
        // 0 and takes its else branch, then the next lines store control123 1 and tildImage 0
        // again, so the first-run state is r3 shown and r4 hidden.
        int fTilt = PlayerPrefs.GetInt("FTilt");
        if (fTilt == 0)
        {
            tiltOnOff();
            PlayerPrefs.SetInt("FTilt", 1);
            PlayerPrefs.SetInt("control123", 1);
            PlayerPrefs.SetInt("tildImage", 0);
        }

        // "allTild" becomes 1 once tiltOnOff has run, so later launches redraw r3/r4 from the
        // stored tildImage.
        int allTild = PlayerPrefs.GetInt("allTild");
        if (allTild == 1)
        {
            tiltOnOff2();
        }

        // On first launch soundOnOff finds sound1 at 0 and stops all audio, but the lines after it
        // overwrite sound1 and soundImage with 0. The allSound check below then calls soundOnOff2,
        // which restarts background music and shows the on state, so the first-run result is sound
        // on.
        int fCheck = PlayerPrefs.GetInt("FCheck");
        if (fCheck == 0)
        {
            soundOnOff();
            PlayerPrefs.SetInt("FCheck", 50);
            PlayerPrefs.SetInt("sound1", 0);
            PlayerPrefs.SetInt("soundImage", 0);
        }

        int allSound = PlayerPrefs.GetInt("allSound");
        if (allSound == 1)
        {
            soundOnOff2();
        }

         option.enabled=false;
        splash.enabled = true;
        
        // Started by name, so the string must match the method name exactly or nothing runs.
        StartCoroutine("DisplayAds");

    }

    public void freecoinss()
    {
        // Only the device's reachability state is checked here, not a real request; when offline
        // the message canvas opens, and okok closes it.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            nointernet.enabled = true;
        }
        else
        {
            Vungle.playAd(false, string.Empty);
            // The button stays non-interactable until discoin turns it back on ten seconds later.
            btndis.interactable = false;
            StartCoroutine(discoin());

        }
    }


    /// <summary>
    /// A finished request with a null error counts as online; then an interstitial is shown if
    /// "forADD" exists and 100 coins are added, e.g. 250 becomes 350.
    /// </summary>
    IEnumerator checkInternetConnection()
    {

        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error == null)
        {
            GameObject go = GameObject.Find("forADD");
            if (go)
            {
                GoogleMobileAdsDemoScript add1 = go.GetComponent<GoogleMobileAdsDemoScript>();
                add1.showStartUpIntertioal();
            }
            float totalMoney = PlayerPrefs.GetFloat("TotalMoney");
            totalMoney = totalMoney + 100;
            PlayerPrefs.SetFloat("TotalMoney", totalMoney);

            btndis.enabled = false;
            StartCoroutine(discoin());
        }
        else {
            nointernet.enabled = true;
        }

    }

    public void okok()
    {
        nointernet.enabled = false;
    }


    IEnumerator discoin()
    {
        // Runs on scaled time, so it relies on Time.timeScale being non-zero as set in Start.
        yield return new WaitForSeconds(10.0f);
        btndis.interactable = true;
    }

    IEnumerator DisplayAds()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject go = GameObject.Find("forADD");
        if (go)
        {
            GoogleMobileAdsDemoScript add1 = go.GetComponent<GoogleMobileAdsDemoScript>();
            add1.showB();
        }
    }


    /// <summary>
    /// Toggles "control123" between 1 and 0; "tildImage" follows the new visual state (1 when r4 is
    /// shown), and "allTild" is set to 1 in both branches so Start redraws from tildImage on later
    /// launches.
    /// </summary>
    public void tiltOnOff()
    {
        int control1 = PlayerPrefs.GetInt("control123");

        if (control1 == 1)
        {
            r3.enabled = false;
            r4.enabled = true;
            PlayerPrefs.SetInt("control123", 0);
            PlayerPrefs.SetInt("allTild", 1);
            PlayerPrefs.SetInt("tildImage", 1);
        }
        else
        {
            r3.enabled = true;
            r4.enabled = false;
            PlayerPrefs.SetInt("control123", 1);
            PlayerPrefs.SetInt("allTild", 1);
            PlayerPrefs.SetInt("tildImage", 0);
        }
    }

    /// <summary>
    /// Only redraws from "tildImage" without changing any stored value; anything other than 1 shows
    /// r3.
    /// </summary>
    public void tiltOnOff2()
    {
        int control = PlayerPrefs.GetInt("tildImage");
        if (control != 1)
        {
            r3.enabled = true;
            r4.enabled = false;
        }
        else
        {
            r3.enabled = false;
            r4.enabled = true;
        }
    }

    /// <summary>
    /// Toggle keyed on "sound1": 0 stops background audio and stores the muted state (sound1 1,
    /// soundImage 1); any other value restarts background music, plays the click and stores
    /// unmuted. Play-area and engine sounds are stopped in both branches.
    /// </summary>
    public void soundOnOff()
    {
        int sound = PlayerPrefs.GetInt("sound1");
        if (sound == 0)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_1 = forSound.GetComponent<BGSound>();
            bg_1.bgStop();
            bg_1.playAreaStop();
            bg_1.StopCarEngineSound();
            r1.enabled = false;
            r2.texture = volOffText;
            PlayerPrefs.SetInt("sound1", 1);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 1);
        }
        else
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_1 = forSound.GetComponent<BGSound>();
            bg_1.bgPlay();
            bg_1.BTEffect();
            bg_1.playAreaStop();
            bg_1.StopCarEngineSound();
            r1.enabled = true;
            r2.texture = volOnText;
            PlayerPrefs.SetInt("sound1", 0);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 0);
        }
    }

    /// <summary>
    /// Applies the stored "soundImage" state without toggling it: 1 keeps background audio stopped,
    /// anything else starts it.
    /// </summary>
    public void soundOnOff2()
    {
        int sound = PlayerPrefs.GetInt("soundImage");
        if (sound != 1)
        {
            r2.texture = volOnText;
            r1.enabled = true;

            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_1 = forSound.GetComponent<BGSound>();
            bg_1.playAreaStop();
            bg_1.bgPlay();
        }
        else
        {
            r1.enabled = false;
            r2.texture = volOffText;

            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_1 = forSound.GetComponent<BGSound>();
            bg_1.bgStop();
            bg_1.playAreaStop();
        }
    }

    public void CoinClick()
    {
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
        // Started by name; the string must equal the coroutine method's name.
        StartCoroutine("checkInternetConnections");
    }
    IEnumerator checkInternetConnections()
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        // Online adds 25 coins; offline makes the six buttons non-interactable until NetMsgClose
        // turns them back on.
        if (www.error == null)
        {
            float totalMoney = PlayerPrefs.GetFloat("TotalMoney");
            totalMoney = totalMoney + 25;
            PlayerPrefs.SetFloat("TotalMoney", totalMoney);
        }
        else {

            BT1.interactable = false;
            BT2.interactable = false;
            BT3.interactable = false;
            BT4.interactable = false;
            BT5.interactable = false;
            BT6.interactable = false;
        }

    }

    public void NetMsgClose()
    {
        BT1.interactable = true;
        BT2.interactable = true;
        BT3.interactable = true;
        BT4.interactable = true;
        BT5.interactable = true;
        BT6.interactable = true;
    }
  
    public void PlayClick()
    {
        Application.LoadLevel("Choose_Truck");
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
    }

    public void StoreClick()
    {
        Debug.Log("rrrrrrrrrrrr");
        // Redraws the tilt images from the stored setting before the click sound.
        tiltOnOff2();
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
    }
    public void OptionClick()
    {
        // Swaps the main canvas for the options canvas; goToSplash swaps them back.
        option.enabled = true;
        splash.enabled = false;
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
    }
    public void ScoreUsClick()
    {
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
    }
    public void RateClick()
    {
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
        // Opens the game's store page in the external browser or store app.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dalnemex.royaltruckcitysimulatorracer");
    }

    public void GameCenterClick()
    {
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
    }

	public void goToSplash()
	{
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
        option.enabled = false;
        splash.enabled = true;
	}

    public void tildOnOff()
    {
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
    }

	public void PrivacyPolicyClick()
	{
        Application.OpenURL("http://gamaxgames.com/Dalnemex_Games_Privacy_policy.php");
    }
}
