/*
 * Drives a car selection screen: one object from GOList is active at a time, and arrow keys or the
 * left and right handlers step through them with wraparound. The chosen index is saved under
 * "carSelected111". Indices 0 and 1 are always playable. Indices 2 to 6 pair with lock3/carprice3
 * through lock7/carprice7 and with the flags "unlockedCar3" to "unlockedCar7", and
 * unableDisableLock shows at most the overlay pair of the current index. Buying takes two calls:
 * an unlock handler stores cutPrice and the car number in "urCar" and opens alert1, then
 * yesCutCarMoney or noBackCar closes it.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class SelectCar : MonoBehaviour
{

    /// <summary>
    /// Cars in display order; the position in this array is the index stored under "carSelected111"
    /// and matched against the lock overlays, so reordering it changes which car each overlay and
    /// unlock flag belongs to.
    /// </summary>
    public GameObject[] GOList;
    /// <summary>
    /// Index into GOList of the visible car; ShowID keeps it within 0..GOList.Length-1.
    /// </summary>
    private int _currentID = 0;
    private int _currentID1 = 0;

    public Text fullscore;
    public Text fullMoney;

    /// <summary>
    /// Price of the car the player last asked to buy; set by an unlock handler and read by
    /// yesCutCarMoney, so it only has meaning between those two calls.
    /// </summary>
    public float cutPrice;

    /// <summary>
    /// Overlays for index 2 (car number 3); the same pattern continues up to lock7/carprice7 for
    /// index 6. getPlayHit treats lock*.enabled as the locked state, so these must match the saved
    /// flags before play is pressed.
    /// </summary>
    public RawImage lock3;
    public RawImage carprice3;

    public RawImage lock4;
    public RawImage carprice4;

    public RawImage lock5;
    public RawImage carprice5;

    public RawImage lock6;
    public RawImage carprice6;

    public RawImage lock7;
    public RawImage carprice7;
    /// <summary>
    /// Purchase confirmation canvas; opened by the unlock handlers and closed by noBackCar or
    /// yesCutCarMoney.
    /// </summary>
    public Canvas alert1;

    void Awake()
    {

    }
    void Start()
    {

        setHighScore();
        // Overlays are computed while _currentID still holds 0 from its initializer, so no lock
        // shows on the first car.
        unableDisableLock();
        alert1.enabled = false;
        _currentID = 0;
        // Resets the stored selection to the first car each time the screen opens, so the saved
        // value always matches the car shown.
        PlayerPrefs.SetInt("carSelected111", _currentID);
        // All cars are hidden first; ShowID(0) then hides GOList[0] again as the current index and
        // reactivates it, leaving exactly that one visible.
        foreach (GameObject obj in GOList)
            obj.active = false;

        ShowID(0);
    }

    // Update is called once per frame
    void Update()
    {

        // Keyboard navigation changes the shown car and overlays but, unlike
        // getLeftHit/getRightHit, plays no click and does not write "carSelected111";
        // selectCarFunction writes it when play is pressed.
        if (Input.GetKeyDown(KeyCode.RightArrow))
            ShowNext();

        if (Input.GetKeyDown(KeyCode.LeftArrow))
            ShowPrevious();
    }

    public void getLeftHit()
    {
        // A "soundImage" value of 1 means muted; any other value, including the 0 read when the
        // key is absent, plays the click through the BGSound on the object named "forSound", which
        // must exist in the scene.
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
        Debug.Log(" LEft ID:" + _currentID);
        ShowPrevious();
        // Saved after ShowPrevious so the stored value is the wrapped index, e.g. going left from
        // 0 with seven cars stores 6.
        PlayerPrefs.SetInt("carSelected111", _currentID);
    }

    public void getRightHit()
    {
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
        Debug.Log("Right Hited");
        ShowNext();
        PlayerPrefs.SetInt("carSelected111", _currentID);
        // Read back only for the log line.
        int carSelected = PlayerPrefs.GetInt("carSelected111");
        Debug.Log("Car selected:" + carSelected);

    }
    public void getPlayHit()
    {
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
       
        // Indices 0 and 1 go straight to selectCarFunction; 2 to 6 return early while their lock
        // overlay is enabled; any index above 6 matches no branch and nothing happens.
        if (_currentID == 0)
        {
            selectCarFunction();
        }
        else if (_currentID == 1)
        {
            selectCarFunction();
        }
        else if (_currentID == 2)
        {
            if (lock3.enabled == true)
            {
                return;
            }
            selectCarFunction();
        }
        else if (_currentID == 3)
        {
            if (lock4.enabled == true)
            {
                return;
            }
            selectCarFunction();
        }
        else if(_currentID==4)
        {
            if(lock5.enabled==true)
            {
                return;
            }
            selectCarFunction();
        }
        else if (_currentID == 5)
        {
            if (lock6.enabled == true)
            {
                return;
            }
            selectCarFunction();
        }
        else if (_currentID == 6)
        {
            if (lock7.enabled == true)
            {
                return;
            }
            selectCarFunction();
        }
    }

    public void selectCarFunction()
    {
        // Written here as well because the player may have reached this index with the arrow keys,
        // which do not persist it.
        PlayerPrefs.SetInt("carSelected111", _currentID);

        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
        Application.LoadLevel("Choose_Mode");
    }

    void ShowNext()
    {
       
      _currentID1++;
        // Passes one past the current index and lets ShowID wrap it; the overlays are refreshed
        // afterwards because they depend on the new _currentID.
        ShowID(_currentID + 1);
        unableDisableLock();
    }

    void ShowPrevious()
    {
        _currentID1--;
        ShowID(_currentID - 1);
        unableDisableLock();
    }

    /// <summary>
    /// Wraps out-of-range indices instead of clamping: with seven objects, -1 becomes 6 and 7
    /// becomes 0. Only a single step past either end is handled, which is all ShowNext and
    /// ShowPrevious produce.
    /// </summary>
    void ShowID(int ID)
    {
        if (ID < 0)
            ID = GOList.Length - 1;
        else if (ID >= GOList.Length)
            ID = 0;

        // The old object is hidden before _currentID is overwritten, since its index is lost
        // afterwards.
        GOList[_currentID].SetActive(false);
        _currentID = ID;


        GOList[_currentID].SetActive(true);
    }

    public void goSplash()
    {
        // The interstitial is shown only when an object named "forADD" exists; the scene change
        // happens either way.
        GameObject forADD = GameObject.Find("forADD");
        if (forADD)
        {
            GoogleMobileAdsDemoScript add1 = forADD.GetComponent<GoogleMobileAdsDemoScript>();
            add1.showStartUpIntertioal();
        }

        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
        Application.LoadLevel("SplashScreen");

    }

    public void setHighScore()
    {
        float highScore = PlayerPrefs.GetFloat("highScore");
        float totalMoney = PlayerPrefs.GetFloat("TotalMoney");
        // The "0" format rounds to a whole number, e.g. a stored 1234.6 shows as 1235; missing
        // keys read as 0.
        fullscore.text = highScore.ToString("0");
         fullMoney.text = totalMoney.ToString("0");
    }


    /// <summary>
    /// Each unlock handler only records a price and car number and opens the confirmation; no money
    /// moves until yesCutCarMoney. Car numbers run one above the GOList index, so "urCar" 3 pairs
    /// with index 2 and lock3.
    /// </summary>
    public void unlockFirstCar()
    {
        Debug.Log("firstcar unlock");
        cutPrice = 1000;
        alert1.enabled = true;
        PlayerPrefs.SetInt("urCar",1);
    }

    public void unlockSecondCar()
    {
        cutPrice = 1500;
        alert1.enabled = true;
        PlayerPrefs.SetInt("urCar", 2);
    }

    public void unlockThirdCar()
    {
        cutPrice = 5000;
        alert1.enabled = true;
        PlayerPrefs.SetInt("urCar", 3);
    }

    public void unlockForthCar()
    {
        cutPrice = 6000;
        alert1.enabled = true;
        PlayerPrefs.SetInt("urCar", 4);
    }

    public void unlockFifthCar()
    {
        cutPrice = 7000;
        alert1.enabled = true;
        PlayerPrefs.SetInt("urCar", 5);
    }

    public void unlocksixthCar()
    {
        cutPrice = 8000;
        alert1.enabled = true;
        PlayerPrefs.SetInt("urCar", 6);
    }

    public void unlockSeventhCar()
    {
        cutPrice = 9000;
        alert1.enabled = true;
        PlayerPrefs.SetInt("urCar", 7);
    }

    public void noBackCar()
    {
        alert1.enabled = false;
    }


    public void yesCutCarMoney()
    {
        float yourMoney = PlayerPrefs.GetFloat("TotalMoney");
      

        // Too little money closes the dialog with nothing changed; an equal amount is accepted,
        // e.g. 5000 against a 5000 price leaves 0.
        if (yourMoney < cutPrice)
        {
            alert1.enabled = false;
            return;
        }

        // Example: 6500 stored and cutPrice 5000 from unlockThirdCar leaves 1500 saved before the
        // unlock flag is written.
        yourMoney = yourMoney - cutPrice;
        PlayerPrefs.SetFloat("TotalMoney", yourMoney);
        // Chooses which flag and overlays to clear; a value outside 3..7, such as 1 or 2 from the
        // first two unlock handlers, matches no branch, so only the deduction happens.
        int unlocked33 = PlayerPrefs.GetInt("urCar");

        if (unlocked33 == 3)
        {
            PlayerPrefs.SetInt("unlockedCar3", 1);
            lock3.enabled = false;
            carprice3.enabled = false;
            
        }
        else if (unlocked33 == 4)
        {
            PlayerPrefs.SetInt("unlockedCar4", 1);
            lock4.enabled = false;
            carprice4.enabled = false;

        }
        
        else if(unlocked33 == 5)
        {
            PlayerPrefs.SetInt("unlockedCar5", 1);
            lock5.enabled = false;
            carprice5.enabled = false;
        }
        else if (unlocked33 == 6)
        {
            PlayerPrefs.SetInt("unlockedCar6", 1);
            lock6.enabled = false;
            carprice6.enabled = false;
        }
        else if (unlocked33 == 7)
        {
            PlayerPrefs.SetInt("unlockedCar7", 1);
            lock7.enabled = false;
            carprice7.enabled = false;
        }
        // Refreshes the money label so the new balance shows at once.
        setHighScore();
        alert1.enabled = false;

    }

    /// <summary>
    /// Recomputes every overlay from _currentID and the saved flags: all five pairs are hidden
    /// unless the current index is 2 to 6 and its "unlockedCarN" flag (N = index + 1) is not 1, in
    /// which case only that pair is shown. Example: index 3 with "unlockedCar4" unset turns lock4
    /// and carprice4 on and the rest off.
    /// </summary>
    public void unableDisableLock()
    {
        if (_currentID == 0)
        {
            lock3.enabled = false;
            carprice3.enabled = false;

            lock4.enabled = false;
            carprice4.enabled = false;

           lock5.enabled = false;
            carprice5.enabled = false;

            lock6.enabled = false;
            carprice6.enabled = false;

            lock7.enabled = false;
            carprice7.enabled = false;
        }
        if (_currentID == 1)
        {
            lock3.enabled = false;
            carprice3.enabled = false;

            lock4.enabled = false;
            carprice4.enabled = false;

            lock5.enabled = false;
            carprice5.enabled = false;

            lock6.enabled = false;
            carprice6.enabled = false;

            lock7.enabled = false;
            carprice7.enabled = false;
        }

        // Each flag is read before its index test, so all five keys are read on every call though
        // at most one of these branches runs.
        int carP = PlayerPrefs.GetInt("unlockedCar3");
        if (_currentID == 2)
        {
            if (carP == 1)
            {
                lock3.enabled = false;
                carprice3.enabled = false;

                lock4.enabled = false;
                carprice4.enabled = false;

                lock5.enabled = false;
                carprice5.enabled = false;

                lock6.enabled = false;
                carprice6.enabled = false;

                lock7.enabled = false;
                carprice7.enabled = false;
            }
            else
            {
                lock3.enabled = true;
                carprice3.enabled = true;

                lock4.enabled = false;
                carprice4.enabled = false;

                lock5.enabled = false;
                carprice5.enabled = false;

                lock6.enabled = false;
                carprice6.enabled = false;

                lock7.enabled = false;
                carprice7.enabled = false;
            }
        }

       carP = PlayerPrefs.GetInt("unlockedCar4");
        if (_currentID == 3)
        {
            if (carP == 1)
            {
                lock3.enabled = false;
                carprice3.enabled = false;

                lock4.enabled = false;
                carprice4.enabled = false;

                lock5.enabled = false;
                carprice5.enabled = false;

                lock6.enabled = false;
                carprice6.enabled = false;

                lock7.enabled = false;
                carprice7.enabled = false;
            }
            else
            {
                lock3.enabled = false;
                carprice3.enabled = false;


                lock4.enabled = true;
                carprice4.enabled = true;

                lock5.enabled = false;
                carprice5.enabled = false;

                lock6.enabled = false;
                carprice6.enabled = false;

                lock7.enabled = false;
                carprice7.enabled = false;
            }
        }

        carP = PlayerPrefs.GetInt("unlockedCar5");
        if (_currentID == 4)
        {
            if (carP == 1)
            {
                lock3.enabled = false;
                carprice3.enabled = false;

                lock4.enabled = false;
                carprice4.enabled = false;

                lock5.enabled = false;
                carprice5.enabled = false;

                lock6.enabled = false;
                carprice6.enabled = false;

                lock7.enabled = false;
                carprice7.enabled = false;
            }
            else
            {
                lock3.enabled = false;
                carprice3.enabled = false;

                lock4.enabled = false;
                carprice4.enabled = false;


                lock5.enabled = true;
                carprice5.enabled = true;

                lock6.enabled = false;
                carprice6.enabled = false;

                lock7.enabled = false;
                carprice7.enabled = false;
            }
        }

        carP = PlayerPrefs.GetInt("unlockedCar6");
        if (_currentID == 5)
        {
            if (carP == 1)
            {
                lock3.enabled = false;
                carprice3.enabled = false;

                lock4.enabled = false;
                carprice4.enabled = false;

                lock5.enabled = false;
                carprice5.enabled = false;

                lock6.enabled = false;
                carprice6.enabled = false;

                lock7.enabled = false;
                carprice7.enabled = false;
            }
            else
            {
                lock3.enabled = false;
                carprice3.enabled = false;

                lock4.enabled = false;
                carprice4.enabled = false;

                lock5.enabled = false;
                carprice5.enabled = false;


                lock6.enabled = true;
                carprice6.enabled = true;

                lock7.enabled = false;
                carprice7.enabled = false;
            }
        }


        // Last case; for an index of 7 or more no branch runs and the overlays keep their previous
        // state.
        carP = PlayerPrefs.GetInt("unlockedCar7");
        if (_currentID == 6)
        {
            if (carP == 1)
            {
                lock3.enabled = false;
                carprice3.enabled = false;

                lock4.enabled = false;
                carprice4.enabled = false;

                lock5.enabled = false;
                carprice5.enabled = false;

                lock6.enabled = false;
                carprice6.enabled = false;

                lock7.enabled = false;
                carprice7.enabled = false;
            }
            else
            {
                lock3.enabled = false;
                carprice3.enabled = false;

                lock4.enabled = false;
                carprice4.enabled = false;

                lock5.enabled = false;
                carprice5.enabled = false;

                lock6.enabled = false;
                carprice6.enabled = false;

                lock7.enabled = true;
                carprice7.enabled = true;
            }
        }




    }
}
