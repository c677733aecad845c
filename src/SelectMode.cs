using UnityEngine;

/// <summary>
/// Choose_Mode screen: PlayerLocation 1 day, 2 changing weather, 3 night; PlayerMode 1 one way,
/// 2 two way, 3 free ride. Choosing the mode loads the drive.
/// </summary>
public class SelectMode : MonoBehaviour
{
    public void selectLocation(int location)
    {
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
        PlayerPrefs.SetInt("PlayerLocation", location);
    }

    public void selectMode(int mode)
    {
        int sss = PlayerPrefs.GetInt("soundImage");
        if (sss != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound bg_01 = forSound.GetComponent<BGSound>();
            bg_01.BTEffect();
        }
        PlayerPrefs.SetInt("PlayerMode", mode);
        Application.LoadLevel("WaterTrack");
    }
}
