/*
 * A single sound object, created on first access from the Resources prefab named SoundManger and
 * made to exist before the first scene loads. Awake applies the saved on/off volume to both audio
 * sources, openSound and closeSound set and save it, and PlaySound picks an effect clip by name.
 */
using UnityEngine;

public class SoundManger : MonoBehaviour
{
    //单例
    private static SoundManger instance;

    public static SoundManger Instance
    {
        get
        {
            if (instance == null)
            {
                // Instantiate runs Awake before GetComponent returns, so volume is already
                // applied.
                instance = Instantiate(Resources.Load<GameObject>("SoundManger")).GetComponent<SoundManger>();
            }
            return instance;
        }
    }
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Init()
    {
        Instance.Setup();
    }
    
    public AudioSource bgAudioSource;
    public AudioSource soundAudioSource;

    private void Setup()
    {
    }
    
    public float volume = 1;

    private void Awake()
    {

        // Any saved value other than 1 turns sound fully off.
        if (PlayerPrefs.GetFloat("SoundVolume",1) == 1)
        {
            volume = 1;
        }
        else
        {
            volume = 0;
        }
        // Keeps the sound object alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
        bgAudioSource.volume = volume;
        soundAudioSource.volume = volume;
    }

    public void openSound()
    {
        volume = 1;
        PlayerPrefs.SetFloat("SoundVolume",volume);
        bgAudioSource.volume = volume;
        soundAudioSource.volume = volume;
    }

    public void closeSound()
    {
        volume = 0;
        PlayerPrefs.SetFloat("SoundVolume",volume);
        bgAudioSource.volume = 0;
        soundAudioSource.volume = 0;
    }

    public AudioClip Button, slip, success,coin;
    
    public void PlaySound(string audioName)
    {
        if (audioName == "Button")
        {
            soundAudioSource.clip = Button;
        }

        if (audioName == "Slip")
        {
            soundAudioSource.clip = slip;
        }

        if (audioName == "Success")
        {
            soundAudioSource.clip = success;
        }

        if (audioName == "Coin")
        {
            soundAudioSource.clip = coin;
        }
        // An unknown name replays whatever clip was last assigned.
        soundAudioSource.Play();
    }
    void Start()
    {
        bgAudioSource.Play();
    }
}
