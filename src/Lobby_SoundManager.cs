/*
 * Static sound helper that loads clips from Resources under "Sound/" and plays them on
 * AudioSources on the scene's AudioListener object. Background music gets its own GameObject under
 * the main camera, and m_music remembers it so ChangeMusic can reach it. One-shot and looping
 * effects share the listener's sources. A source counts as idle while its clip is null, so
 * DestorySound hands a looping source back to PlaySound and PlaySoundForLoop. Effect volume comes
 * from the saved "AudioVolume" integer, which defaults to 1.
 */
using UnityEngine;
using System.Collections;

public class Lobby_SoundManager{

    static AudioSource m_music;
    static AudioListener m_Listener;
    static Camera cam;
    /// <summary>
    /// 是否播放音效
    /// </summary>
    public static bool playSound = true;
    /// <summary>
    /// 是否播放音乐
    /// </summary>
    public static bool playMusic = true;


    /// <summary>
    /// Sets the global listener volume and saves it as an int, so stored values are whole numbers
    /// such as 0 (muted) or 1 (full).
    /// </summary>
    public static int volume
    {
        set
        {
            AudioListener.volume = value;
            PlayerPrefs.SetInt("AudioVolume", value);
        }
    }

    public static AudioSource BGMusic(string musicName)
    {
        AudioSource obj = new GameObject("AudioBGMusic").AddComponent<AudioSource>();
        // Camera.main must exist here, because the music object is parented to it.
        obj.transform.SetParent(Camera.main.transform);
        
        // Starting music lifts a fully muted listener back to full volume so the track can be
        // heard.
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }

        obj.clip = GetAudioClip(musicName);
        obj.loop = true;
        obj.Play();
        m_music = obj;
        return obj;
    }

    static AudioListener audioListener
    {
        // Reads the first AudioListener in the scene on every access. If none is found and
        // m_Listener is null, it adds one to a camera, which it looks up once and caches in cam.
        get
        {
            AudioListener[] listeners = Object.FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
            if (listeners != null)
            {
                // The loop breaks on its first pass, so this only takes listeners[0] when the
                // array is not empty.
                for (int i = 0; i < listeners.Length; i++)
                {
                    m_Listener = listeners[i];
                    break;
                }
            }
            if (m_Listener == null)
            {
                if (cam == null)
                {
                    cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
                }
                if (cam != null)
                {
                    m_Listener = cam.gameObject.AddComponent<AudioListener>();
                }
            }
            return m_Listener;
        }
    }

    /// <summary>
    /// Resolves a name such as "sound_005" to the path "Sound/sound_005". If that clip is missing,
    /// it logs a warning and uses "sound_001" instead.
    /// </summary>
    static AudioClip GetAudioClip(string soundName)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sound/" + soundName);
        if (clip == null)
        {
            Debug.LogWarning("Cont find audio clip!  :" + soundName);
            clip = Resources.Load<AudioClip>("Sound/sound_001");
        }
        return clip;
    }

    IEnumerator CheckSoundLoop(GameObject go, AudioSource audioS)
    {
        // Waits one frame at a time until go is deactivated, then stops audioS and frees it for
        // reuse.
        while (go.activeSelf)
        {
            yield return 0;
        }
        DestorySound(audioS);
    }

    public static void ChangeMusic(float value)
    {
        // The value is stored under "PlayMusci" and only changes the current music source. BGMusic
        // does not read it back.
        PlayerPrefs.SetFloat("PlayMusci", value);
        if (m_music != null)
        {
            m_music.volume = value;
        }
    }

    public static void ChangeSound(float value)
    {
        PlayerPrefs.SetFloat("PlaySound", value);
    }

    /// <summary>
    /// 播放循环音效
    /// </summary>
    /// <param name="soundName">Sound name.</param>
    public static AudioSource PlaySoundForLoop(string soundName)
    {
        AudioSource source = IdleSource();
        source.clip = GetAudioClip(soundName);
        source.loop = true;
        source.volume = PlayerPrefs.HasKey("AudioVolume") ? PlayerPrefs.GetInt("AudioVolume") : 1;
        source.Play();
        return source;
    }

    public static AudioSource PlaySoundForLoop(GameObject go, string soundName)
    {
        // Every call adds another AudioSource to go; this overload does not reuse idle sources.
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = GetAudioClip(soundName);
        source.loop = true;
        source.volume = PlayerPrefs.HasKey("AudioVolume") ? PlayerPrefs.GetInt("AudioVolume") : 1;
        source.Play();
        return source;
    }

    /// <summary>
    /// 停止循环音效
    /// </summary>
    /// <param name="source">Source.</param>
    public static void DestorySound(AudioSource source)
    {
        if (source == null)
        {
            return;
        }
        source.Stop();
        // The component stays. Clearing the clip lets PlaySound and PlaySoundForLoop reuse it.
        source.clip = null;
    }

    /// <summary>
    /// 播放单次音效
    /// </summary>
    /// <param name="soundName">背景音乐名字</param>
    public static float PlaySound(string soundName)
    {
        // The first source on the listener is reused while its clip is null. Looping sources
        // keep their clip, so another source without one is taken, or added.
        AudioSource source = audioListener.GetComponent<AudioSource>();
        if (source == null)
        {
            source = audioListener.gameObject.AddComponent<AudioSource>();
        }
        if (source.clip != null)
        {
            source = IdleSource();
        }

        int volume = PlayerPrefs.HasKey("AudioVolume") ? PlayerPrefs.GetInt("AudioVolume") : 1;
        source.PlayOneShot(GetAudioClip(soundName), volume);
        // Returns the clip length in seconds so callers can wait for the sound to end. A missing
        // name gives the length of the fallback clip.
        return GetAudioClip(soundName).length;
    }

    /// <summary>
    /// The first source on the listener that holds no clip (stopped, or one PlaySound plays its
    /// one-shots on), else a new one.
    /// </summary>
    static AudioSource IdleSource()
    {
        foreach (AudioSource source in audioListener.GetComponents<AudioSource>())
        {
            if (source.clip == null)
            {
                return source;
            }
        }
        return audioListener.gameObject.AddComponent<AudioSource>();
    }

    #region 通用按钮音效

    /// <summary>
    /// 通用按钮音效
    /// </summary>
    public static void NormalButtonSound()
    {
        PlaySound("sound_005");
    }
    /// <summary>
    /// 通用返回按钮音效
    /// </summary>
    public static void BackButtonSound()
    {
        PlaySound("sound_006");
    }

    #endregion

}
