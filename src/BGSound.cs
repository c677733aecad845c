using UnityEngine;

/// <summary>
/// The game's sound player on the "forSound" object: one AudioSource per sound, each method
/// plays or stops its own source.
/// </summary>
public class BGSound : MonoBehaviour
{
    public AudioSource bgMusic;
    public AudioSource playAreaMusic;
    public AudioSource buttonClick;
    public AudioSource carEngine;
    public AudioSource truckStart;
    public AudioSource coinCollect;
    public AudioSource accident;

    public void bgPlay()
    {
        bgMusic.Play();
    }

    public void bgStop()
    {
        bgMusic.Stop();
    }

    public void playAreaPlay()
    {
        playAreaMusic.Play();
    }

    public void playAreaStop()
    {
        playAreaMusic.Stop();
    }

    public void BTEffect()
    {
        buttonClick.Play();
    }

    public void StartCarEngineSound()
    {
        carEngine.Play();
    }

    public void StopCarEngineSound()
    {
        carEngine.Stop();
    }

    public void TruckStartSound()
    {
        truckStart.Play();
    }

    public void CoincollectStart()
    {
        coinCollect.Play();
    }

    public void AcidentSound()
    {
        accident.Play();
    }
}
