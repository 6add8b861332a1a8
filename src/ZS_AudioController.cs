/*
 * Plays game audio from a single GameObject that survives scene loads. A lazily created singleton
 * owns one looping AudioSource for background music, and each sound effect gets its own temporary
 * AudioSource that a coroutine destroys once the clip has finished. The music methods check
 * GameLauncher's current UI system before they play anything.
 */
using UnityEngine;

public class ZS_AudioController : MonoBehaviour
{
    GameObject m_audioObjct;

    /// <summary>
    /// The one music source, added in Awake and reused by every background-music method and by
    /// StopSound.
    /// </summary>
    AudioSource m_player;

    public ZS_AudioController()
    {

    }

    private static ZS_AudioController m_audioController = null;

    /// <summary>
    /// Creates the GameObject and component on the first call; every later call returns that same
    /// instance.
    /// </summary>
    public static ZS_AudioController Instantiate()
    {
        if(m_audioController==null)
        {
            m_audioController = new GameObject("ZS_AudioController").AddComponent<ZS_AudioController>();
            // Keeps the object alive across scene changes, so music is not cut off when a new
            // scene loads.
            DontDestroyOnLoad(m_audioController.gameObject);
        }
        return m_audioController;
    }

    void Awake()
    {
        // Adds a listener only if the scene has none, so there is always exactly one to hear the
        // sources.
        AudioListener listener = FindObjectOfType<AudioListener>();
        if (listener == null)
        {
            gameObject.AddComponent<AudioListener>();
        }
        m_audioObjct = gameObject;
        // Because AddComponent runs Awake immediately, m_player already exists when Instantiate
        // returns.
        m_player = m_audioObjct.AddComponent<AudioSource>();
    }

    public void PlayEffectAudio(string audioName, float volume = 1.0f)
    {
        AudioClip clip = LoadController.Load<AudioClip>(audioName);
        // A separate source per effect lets effects overlap without cutting each other or the
        // music off.
        AudioSource audioSource = m_audioObjct.AddComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.volume = volume;
        audioSource.Play();
        // Removes the source after the clip's length, e.g. a 1.5 s clip is destroyed after 1.5 s.
        ZS_CorController.CoroutineInit(ZS_CoroutineType.AUDIO, WaitDestroyAudio(audioSource.clip.length, audioSource));
    }

    public void PlayBgMusic(string _bgname)
    {
        // In SkinChange mode this call does nothing; otherwise it always reloads and restarts the
        // clip.
        if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
        {
            return;
        }
        m_player.clip = LoadController.Load<AudioClip>(_bgname);
        m_player.loop = true;
        m_player.volume = 1;
        m_player.Play();
    }

    public void PlayNewBg(string _bgname)
    {
        if(GameLauncher.instance.gameUISystem==UISystemType.SkinChange)
        {
            // In SkinChange mode, any name containing LoopBackGroundMusic_0 is ignored.
            if (_bgname.Contains("LoopBackGroundMusic_0"))
            {
                return;
            }
        }
        // Reloads only when the track changes, e.g. "PackFolder/Sound/BackGroundMusic" is compared
        // against the current clip name "BackGroundMusic".
        if (m_player.clip == null || m_player.clip.name != System.IO.Path.GetFileName(_bgname))
        {
            m_player.clip = LoadController.Load<AudioClip>(_bgname);
            m_player.loop = true;
            m_player.Play();
        }
        m_player.PlayScheduled(0);
        m_player.volume = 1;
    }

    public void PlayBackgroundMusic()
    {
        // Does nothing in NormalGame mode; otherwise it plays the fixed track with the same change
        // check as PlayNewBg.
        if (GameLauncher.instance.gameUISystem == UISystemType.NormalGame)
        {
            return;
        }
        string _bgname = "PackFolder/Sound/BackGroundMusic";
        if (m_player.clip == null || m_player.clip.name != System.IO.Path.GetFileName(_bgname))
        {
            m_player.clip = LoadController.Load<AudioClip>(_bgname);
            m_player.loop = true;
            m_player.Play();
        }
        m_player.PlayScheduled(0);
        m_player.volume = 1;
    }

    public void StopSound()
    {
        // Stops the music source only; any effect sources still playing keep going.
        m_player.Stop();
    }

    public System.Collections.IEnumerator WaitDestroyAudio(float _time, AudioSource _player)
    {
        yield return new WaitForSeconds(_time);
        // Destroys just the AudioSource component, leaving the shared GameObject in place.
        Destroy(_player);
    }
}
