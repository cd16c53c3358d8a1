/*
 * Static helpers around Unity audio. Background music plays on its own GameObject, while looped
 * and one-shot effects use AudioSources on the scene's AudioListener object, which is found or
 * created on demand. Clips load from Resources under Holo_Sound, with a fallback clip. New sources
 * take their volume from the shared AudioVolume PlayerPrefs key. PlaySound reuses sources whose
 * clip is null, which is the state DestorySound leaves behind and PlayOneShot does not change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JF_SoundManager {

    public static bool playSound = true;
    public static bool playMusic = true;

    static AudioSource m_music;

    public JF_SoundManager()
    {
    }

    public static int volume
    {
        set
        {
            AudioListener.volume = value;
            PlayerPrefs.SetInt("AudioVolume", value);
        }
    }

    // 播放背景音乐
    public static AudioSource BGMusic(string musicName)
    {
        AudioSource music = new GameObject().AddComponent<AudioSource>();
        music.clip = GetAudioClip(musicName);
        music.loop = true;
        music.Play();
        // The stored level is an int and AudioSource keeps volume between 0 and 1, so only 0 and 1
        // give different levels.
        music.volume = PlayerPrefs.HasKey("AudioVolume") ? PlayerPrefs.GetInt("AudioVolume") : 1;
        // ChangeMusic depends on this reference, so BGMusic must have run before it.
        m_music = music;
        return music;
    }

    static AudioListener m_Listener;

    static Camera cam;

    static AudioListener audioListener
    {
        get
        {
            // The search runs on every access and takes the first listener found. If there is
            // none, a listener is added to the first Camera found, and if that also fails the
            // previous result is returned.
            AudioListener[] tempListener = Object.FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
            if (tempListener != null)
            {
                for (int i = 0; i < tempListener.Length; i++)
                {
                    m_Listener = tempListener[i]; break;
                }
            }
            if (m_Listener == null)
            {
                if (cam == null) cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
                if (cam != null)
                {
                    m_Listener = cam.gameObject.AddComponent<AudioListener>();
                }
            }
            return m_Listener;
        }
    }

    // 加载音频，找不到时使用默认音频
    private static AudioClip GetAudioClip(string soundName)
    {
        AudioClip source = Resources.Load<AudioClip>("Holo_Sound/" + soundName);
        if (source == null)
        {
            Debug.LogWarning("Cont find audio clip!  :" + soundName);

            // A missing clip falls back to sound_001, with a warning.
            source = Resources.Load<AudioClip>("Holo_Sound/sound_001");
        }
        return source;
    }

    IEnumerator CheckSoundLoop(GameObject go, AudioSource audioS)
    {
        // Waits one frame at a time while go is active, then stops audioS and clears its clip.
        while (go.activeSelf)
        {
            yield return 0;
        }
        DestorySound(audioS);
    }

    // 修改背景音乐音量
    public static void ChangeMusic(int value)
    {
        PlayerPrefs.SetInt("AudioVolume", value);
        m_music.volume = value;
    }

    // 修改音效音量
    public static void ChangeSound(int value)
    {
        // The value is only stored, so it affects sources started later and not ones already
        // playing.
        PlayerPrefs.SetInt("AudioVolume", value);
    }

    // 循环播放
    public static AudioSource PlaySoundForLoop(string soundName)
    {
        AudioSource[] audios = audioListener.GetComponents<AudioSource>();
        AudioSource s = null;
        // The last source that already has a clip wins, and its clip is replaced, so this call can
        // take over another looping sound on the listener.
        for (int i = 0; i < audios.Length; i++)
        {
            if (audios[i] != null && audios[i].clip != null)
            {
                s = audios[i];
            }
        }
        if (s == null)
        {
            s = audioListener.gameObject.AddComponent<AudioSource>();
        }
        s.clip = GetAudioClip(soundName);
        s.loop = true;
        s.volume = PlayerPrefs.HasKey("AudioVolume") ? PlayerPrefs.GetInt("AudioVolume") : 1;
        s.Play();
        return s;
    }

    // 停止播放
    public static void PauseSound(string soundName)
    {
        // Only sources on the listener's GameObject are searched, and they are matched by clip
        // name.
        AudioSource[] audios = audioListener.GetComponents<AudioSource>();        
        for (int i = 0; i < audios.Length; i++)
        {
            if (audios[i] != null && audios[i].clip != null && audios[i].clip.name == soundName)
            {
                audios[i].Stop();
            }          
        }
    }

    public static void PauseJieSuanSound()
    {
        AudioSource[] audios = audioListener.GetComponents<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            // Stops sources with no clip, which are the ones PlaySound uses for one-shots.
            if (audios[i] != null && audios[i].clip == null )
            {
                audios[i].Stop();
            }
        }
    }

    public static AudioSource PlaySoundForLoop(GameObject go, string soundName)
    {
        AudioSource s = go.AddComponent<AudioSource>();
        s.clip = GetAudioClip(soundName);
        s.loop = true;
        s.volume = PlayerPrefs.HasKey("AudioVolume") ? PlayerPrefs.GetInt("AudioVolume") : 1;
        s.Play();
        return s;
    }

    // 销毁音效
    public static void DestorySound(AudioSource source)
    {
        // Clearing the clip puts the source back among those PlaySound can choose.
        if (source == null) return;
        source.Stop();
        source.clip = null; 
    }

    // 播放音效
    public static float PlaySound(string soundName, float Speed = 1.0f)
    {
        AudioSource[] audios = audioListener.GetComponents<AudioSource>();
        if (audios.Length == 0)
            audios = new AudioSource[] { audioListener.gameObject.AddComponent<AudioSource>() };

        AudioSource s = null;
        for (int i = 0; i < audios.Length; i++)
        {
            // PlayOneShot leaves clip null, so a single free source can carry several overlapping
            // one-shots.
            if (audios[i].clip == null)
            {
                s = audios[i];
                break;
            }
        }

        if (s == null)
            s = audioListener.gameObject.AddComponent<AudioSource>();

        s.PlayOneShot(GetAudioClip(soundName), PlayerPrefs.HasKey("AudioVolume") ? PlayerPrefs.GetInt("AudioVolume") : 1);
        // Pitch is set for the whole source after the shot starts, so it also changes other shots
        // still playing on that source.
        s.pitch = Speed;
        // The return value is the clip's length in seconds at normal pitch: a 2 s clip played at
        // Speed 2 still returns 2.
        return GetAudioClip(soundName).length;
    }


    // 点击按钮声音
    public static void NormalButtonSound()
    {
        PlaySound("sound_005", 1);
    }


    public static void BackButtonSound()
    {
        PlaySound("sound_006", 1);

    }
}
