/*
 * Plays background music, sound effects and UI sounds in Unity by adding AudioSource components to
 * three child objects that Awake creates: one for music, one for effects and one for UI sounds. A
 * music request first checks the tracks already playing, then a cache of clips played before, and
 * otherwise asks AssetsMgr to load the clip; the load callback stops the current track and starts
 * a new looping source. Effect requests follow the same cache-then-load path into playSound.
 * m_MusicList and m_SoundList hold the live sources: Update prunes finished ones once a second,
 * and the volume setters push the clamped volume into each listed source. Awake must run before
 * any play call, because it sets Instance and the static child objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manage background music and sound effect
/// </summary>
public class AudioMgr: MonoBehaviour
{
    public static bool PLAY_SOUND = true;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before Awake has run and after
    /// the manager is destroyed.
    /// </summary>
    private static AudioMgr m_Instance;
    public static AudioMgr Instance
    {
        get { return m_Instance; }
    }


    /// <summary>
    /// Clearing the static child references makes later PlayBGMusic, PlayEffectSound and
    /// PlayUISound calls return at their null checks instead of touching destroyed objects.
    /// </summary>
    public void OnDestroy()
    {
        m_Instance = null;
        m_bg_music = null;
        m_ui_sound = null;
        m_sound = null;
    }

    int m_nCurSoundMode = 0;
    int m_nVol = 0;

    /// <summary>
    /// 声音监听者
    /// </summary>
    AudioListener m_currentListener;

    void Awake()
    {
        // Music, effects and UI sounds each get their own child object, so GetComponents on one of
        // them and the volume tween started on the music object never reach sources of the other
        // kinds.
        GameObject go = new GameObject();
        go.name = "MusicMgr_BgMusic";
        go.transform.parent = this.transform;		//	避免游戏场景切换时被删除.
        m_bg_music = go;

        go = new GameObject();
        go.name = "MusicMgr_UISound";
        go.transform.parent = this.transform;		//	避免游戏场景切换时被删除.
        m_ui_sound = go;

        go = new GameObject();
        go.name = "MusicMgr_Sound";
        go.transform.parent = this.transform;		//	避免游戏场景切换时被删除.
        m_sound = go;

        // Instance is published only after all three child objects exist.
        m_Instance = this;
    }

    /// <summary>
    /// These are static, so they are shared by every instance and readable without Instance;
    /// OnDestroy resets them to null.
    /// </summary>
    public static GameObject m_bg_music;
    public static GameObject m_ui_sound;
    public static GameObject m_sound;			//	2014.12.18新界面UI音效与其它声音隔离.
    /// <summary>
    /// Written by PlayEffectSound and used as the loop flag of every source that playSound creates.
    /// </summary>
    bool m_soundIsloop;
    /// <summary>
    /// Stays null until the first PlayEffectSound call; entries are matched by clip name, and the
    /// first match wins.
    /// </summary>
    List<AudioClip> AudioClipList;//存储以播放过的音效资源
    /// <summary>
    /// PlayMusicCallBack adds the clip again even when it was found here, so the list can hold the
    /// same clip more than once.
    /// </summary>
    List<AudioClip> MusicClipList;//存储以播放过的背景音乐资源

    //按钮音效
    List<Object> ButtonSoundCliplist;
    /// <summary>
    /// Becomes true only at the end of loadSoundAudioClip; until then getAudioClip returns null.
    /// </summary>
    public bool isloadedButtonSound = false;
    /// <summary>
    /// Read once, when loadSoundAudioClip finishes; if it is true, every music source present at
    /// that moment is set to 0.5.
    /// </summary>
    public bool ShouldAdjBgVolum = false;

    //字典:资源地址路径,音播放器列表
    Dictionary<string, List<AudioSource>> m_AudioMgrMap = new Dictionary<string, List<AudioSource>>();
    /// <summary>
    /// Effect sources created by playSound and playUILoopSound; Update drops entries that have
    /// finished or been destroyed.
    /// </summary>
    List<AudioSource> m_SoundList = new List<AudioSource>();
    /// <summary>
    /// Each new track clears this list and adds exactly one source for itself.
    /// </summary>
    List<AudioSource> m_MusicList = new List<AudioSource>();
    /// <summary>
    /// The SoundVolume setter keeps this in 0..1, but PlayEffectSound stores the caller's value as
    /// given.
    /// </summary>
    private float m_fSoundVolume = 0.1f;          // 音效音量
    private float m_fMusicVolume = 0.8f;          // 背景音乐音量


    private bool m_bIsPlayBgMusic = true;          // 是否播放背景音乐的开关

    /// <summary>
    /// Checked by PlayBGMusic but not by PlayBGMusicNoFadeIn.
    /// </summary>
    private bool m_isCanPlayBgMusic = true;               // 背景音乐是否允许播放,禁止播放后,关闭背景音乐零时开关

    private bool m_bIsPlaySoundEffect = true;      // 是否播放音效的开关

    /// <summary>
    /// Gates only PlayEffectSound; sounds already playing are not affected.
    /// </summary>
    private bool m_isCanPlaySoundEffect = true;      // 音效是否允许播放,禁止播放后,关闭音效零时开关

    private bool m_bIsPlayVoice = true;           // 是否播放声音的开关

    /// <summary>
    /// Set by loadSoundAudioClip: "0.1.0" loses its dots to become "010", which parses to 10.
    /// </summary>
    int m_iVersionNumber = 0;

    // 2014.4.12 for lua外部获取播放音乐和音效状态新增属性
    public bool IsPlayBgMusic
    {
        get { return m_bIsPlayBgMusic; }
        // Setting false stops the music at once; setting true starts nothing by itself.
        set
        {
            m_bIsPlayBgMusic = value;
            if (!m_bIsPlayBgMusic)
            {
                StopBgMusic();
            }
        }
    }

    public bool IsPlaySoundEffect
    {
        get { return m_bIsPlaySoundEffect; }
        // Mirrors the flag into NGUITools.soundVolume: 0 when off, and the current effect volume
        // when on. PlayEffectSound also checks the flag.
        set
        {
            m_bIsPlaySoundEffect = value;
            if (!m_bIsPlaySoundEffect)
            {
                NGUITools.soundVolume = 0;
            }
            else
            {
                NGUITools.soundVolume = m_fSoundVolume;
            }
        }
    }

    public bool IsPlayVoice
    {
        get { return m_bIsPlayVoice; }
        set { m_bIsPlayVoice = value; }
    }

    /// <summary>
    /// 加载音效
    /// </summary>
    public IEnumerator loadSoundAudioClip()
    {
        // The message is logged only when parsing fails; on success m_iVersionNumber holds the
        // parsed number.
        string strItems = ("0.1.0").Replace(".", string.Empty);
        if (!int.TryParse(strItems, out m_iVersionNumber))
        {
            Log.D("Hello version number: {0} / {1}", m_iVersionNumber, strItems);
        }
        // This is a coroutine and must be started with StartCoroutine; during the wait and the
        // load, isloadedButtonSound is still false.
        yield return new WaitForSeconds(1.0f);
        string bundleName = FileMgr.GetBuiltInPath() + "bgm.ab";
        // The bundle is read synchronously from the built-in path, and every asset in it is kept,
        // not only audio clips.
        AssetBundle AssetBundle1 = AssetBundle.CreateFromFile(bundleName);
        ButtonSoundCliplist = new List<Object>();
        Object[] uis = AssetBundle1.LoadAll();
        for (int i = 0; i < uis.Length; i++)
        {
            ButtonSoundCliplist.Add(uis[i]);
        }
        if (ShouldAdjBgVolum)
        {
            ModifyBgMusicVolume(0.5f);
        }
        isloadedButtonSound = true;
    }

    /// <summary>
    /// A linear search by name that returns the first match cast to AudioClip, or null when nothing
    /// matches or loading has not finished.
    /// </summary>
    public AudioClip getAudioClip(string audioclipname)
    {
        if (isloadedButtonSound&&ButtonSoundCliplist != null)
        {
            for (int i = 0; i < ButtonSoundCliplist.Count; i++)
            {

                if (audioclipname == ButtonSoundCliplist[i].name)
                {
                    return (AudioClip)ButtonSoundCliplist[i];
                }
            }
        }
        return null;
    }

    // Use this for initialization
    public void Start()
    {
        // Keeps the listener found on this object, if any; otherwise Listener stays null. Setting
        // AudioListener.volume to 1 means per-source volumes are heard unscaled.
        AudioListener listener = this.GetComponent<AudioListener>(true);
        if (listener != null)
        {
            m_currentListener = listener;
        }
        AudioListener.volume = 1.0f;
    }
    public AudioListener Listener
    {
        get { return m_currentListener; }
    }

    /// <summary>
    /// Real time of the last prune in Update, in seconds.
    /// </summary>
    float UpdateCD = 0.0f;

    // Update is called once per frame
    public void Update()
    {
        // Pruning runs at most once per real second, whatever the timeScale: with a last prune at
        // 10.0, the next one happens on the first frame after 11.0.
        if (UpdateCD + 1 < Time.realtimeSinceStartup)
        {
            UpdateCD = Time.realtimeSinceStartup;

            int i = 0;
            AudioSource src = null;
            int nNum = m_MusicList.Count;
            // Walking backwards keeps RemoveAt from shifting entries that have not been visited
            // yet. Looping sources keep playing, so they stay in the list.
            for (i = nNum - 1; i >= 0; i--)
            {
                src = m_MusicList[i];
                if (null == src || false == src.isPlaying)
                {
                    if (null != src)
                    {
                        Destroy(src);
                    }
                    m_MusicList.RemoveAt(i);
                }
            }

            nNum = m_SoundList.Count;
            for (i = nNum - 1; i >= 0; i--)
            {
                src = m_SoundList[i];
                if (null == src || false == src.isPlaying)
                {
                    if (null != src)
                    {
                        Destroy(src);
                    }
                    m_SoundList.RemoveAt(i);
                }
            }
        }
    }
    #region
    /// <summary>
    /// 移除音频资源
    /// </summary>
    public void RemoveAudioClipList()
    {
        // Clears only the clip cache, so the next PlayEffectSound for a name loads it again
        // through AssetsMgr; sources that are playing are untouched.
        if (AudioClipList != null)
            AudioClipList.Clear();
    }

    //获取按钮音效
    public void GetAudioByBtnName(ref string str)
    {
        // Whatever name comes in, the result is "button_click", so every button maps to the same
        // clip.
        str = "button_click";
    }

    /// <summary>
    /// Because str is passed by value, the rewrite affects only this call, which always looks up
    /// "button_click".
    /// </summary>
    public AudioClip GetClipByBtnName(string str)
    {
        GetAudioByBtnName(ref str);
        return getAudioClip(str);
    }

    /// <summary>
    /// 音效音量值调节
    /// </summary>
    public float SoundVolume
    {
        set
        {
            // Clamps to the range 0..1, so 1.5 becomes 1 and -0.2 becomes 0. Sources below 0.01
            // are muted. Only sources in m_SoundList are updated, not UI sources.
            m_fSoundVolume = Mathf.Max(Mathf.Min(value, 1f), 0f);
            for (int i = 0; i < m_SoundList.Count; i++)
            {
                AudioSource arc = m_SoundList[i];
                if (arc != null)
                {
                    arc.volume = m_fSoundVolume;
                    if (arc.volume < 0.01f)
                        arc.mute = true;
                    else
                        arc.mute = false;
                }
            }
        }
        // The getter returns the stored effect volume.
        get
        {
            Log.D("{0}", m_fSoundVolume);
            return m_fSoundVolume;
        }
    }

    /// <summary>
    /// 背景音乐音量调节
    /// </summary>
    public float MusicVolume
    {
        set
        {
            // Same clamp-and-mute rule as SoundVolume, applied to the music sources.
            m_fMusicVolume = Mathf.Max(Mathf.Min(value, 1f), 0f);
            for (int i = 0; i < m_MusicList.Count; i++)
            {
                AudioSource arc = m_MusicList[i];
                if (arc != null)
                {
                    arc.volume = m_fMusicVolume;
                    if (arc.volume < 0.01f)
                        arc.mute = true;
                    else
                        arc.mute = false;
                }
            }
        }
        // The getter returns the stored music volume.
        get
        {
            return m_fMusicVolume;
        }
    }

    /// <summary>
    /// target and src only decide whether anything happens; the tween always runs on the music
    /// object. A fade-in saves src's volume, sets it to 0 and tweens back to the saved value over
    /// fTime. An fTime at or below float.Epsilon does nothing.
    /// </summary>
    public void FadeSound(GameObject target, AudioSource src, bool isFadeIn, float fTime)
    {
        if (target != null && src != null && fTime > float.Epsilon)
        {
            if (isFadeIn)
            {
                float temp = src.volume;
                src.volume = 0f;
                TweenVolume.Begin(m_bg_music, fTime, temp);
            }
            else
            {
                TweenVolume.Begin(m_bg_music, fTime, 0);
            }
        }
    }

    /// <summary>
    /// Expects an AudioSource as the first element; anything else is ignored.
    /// </summary>
    void PlaySrc(object[] objs)
    {
        AudioSource src = objs[0] as AudioSource;
        if (src != null)
        {
            src.Play();
        }
    }

    /// <summary>
    /// 获取是否允许播放背景音乐
    /// </summary>
    /// <returns></returns>
    public bool GetCanPlayBgMusic()
    {
        return m_isCanPlayBgMusic;
    }

    /// <summary>
    /// 设置允许播放背景音乐
    /// </summary>
    public void SetCanPlayBgMusic(bool canPlay)
    {
        // Turning playback off also stops the current music; turning it on starts nothing.
        m_isCanPlayBgMusic = canPlay;
        if (!m_isCanPlayBgMusic)
            StopBgMusic();
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlayBGMusic(string resName)
    {
        if (!m_isCanPlayBgMusic)
            return;

        // "none" and the empty string both mean no music.
        if (m_bg_music == null || resName == "none" || resName == string.Empty)
            return;

        // 验证相同资源是否已播放
        if (m_MusicList.Count > 0)
        {
            for (int i = 0; i < m_MusicList.Count; i++)
            {
                AudioSource src = m_MusicList[i];
                if (src == null || src.clip == null)
                {
                    Log.D("MusicMgr/PlayBGMusic src.clip or src is null!!!!!!!");
                    continue;
                }
                else if (src.clip.name == resName)
                {
                    return;
                }
            }
        }

        // A cached clip plays at once; a miss creates the cache if needed and requests an
        // asynchronous load.
        if (MusicClipList != null)
        {
            for (int i = 0; i < MusicClipList.Count; i++)
            {
                AudioClip clip = MusicClipList[i];
                if (clip.name == resName)
                {
                    // 有已播放的音效资源
                    PlayMusicCallBack(clip);
                    Log.D("PlayBGMusic:{0}", resName);
                    return;
                }
            }
        }
        else
        {
            MusicClipList = new List<AudioClip>();
        }

        AssetsMgr.Instance.GetAudioAsset(resName, OnBGmusicCallBack);
    }

    /// <summary>
    /// Only the first clip of the loaded list is played.
    /// </summary>
    private void OnBGmusicCallBack(List<AudioClip> go)
    {
        if (go == null)
            return;

        AudioClip clip = go[0];
        PlayMusicCallBack(clip);
    }

    /// <summary>
    /// 新加音效资源载入回调
    /// </summary>
    /// <param name="clip"></param>
    private void PlayMusicCallBack(AudioClip clip)
    {
        // Every current music source is stopped and destroyed through FadeOutDelete with zero
        // delay. The new source loops, is added to m_MusicList and fades in.
        if (clip != null)
        {
            if (MusicClipList == null)
            {
                MusicClipList = new List<AudioClip>();
            }
            MusicClipList.Add(clip);

            AudioSource src = null;
            for (int m = 0; m < m_MusicList.Count; m++)
            {
                AudioSource tmp = m_MusicList[m];
                StopSound(tmp, false, 0f);
            }
            m_MusicList.Clear();

            // src is always null at this point, so a new AudioSource is added for every track.
            if (src == null)
            {
                src = m_bg_music.AddComponent<AudioSource>();
            }

            if (src != null)
            {
                src.playOnAwake = false;
                src.clip = clip as AudioClip;
                src.loop = true;
                src.volume = m_fMusicVolume;
                // FadeInPlay overrides the volume with 0.1 and plays at once, waits 0.5 s, then
                // tweens to m_fMusicVolume over 0.5 s, so the full volume is reached about 1 s
                // after the start.
                StartCoroutine(FadeInPlay(0.5f, src));
            }
            m_MusicList.Add(src);
        }
    }

    // 立刻修改背景音音量
    public void ChangeVolume(float fVolume)
    {
        // Unlike the MusicVolume setter, this neither clamps nor mutes; later tracks use the
        // stored value.
        m_fMusicVolume = fVolume;
        for (int i = 0; i < m_MusicList.Count; i++)
        {
            AudioSource src = m_MusicList[i];
            if (src != null)
                src.volume = m_fMusicVolume;
        }

    }

    /// <summary>
    /// 播放背景音乐 不带淡入
    /// </summary>
    public void PlayBGMusicNoFadeIn(string resName)
    {
        // Neither m_isCanPlayBgMusic nor the current track is checked, so asking for the track
        // that is playing restarts it.
        if (null == m_bg_music)
            return;

        if ("none" == resName)
            return;

        if (string.Empty == resName)
            return;

        if (MusicClipList != null)
        {
            for (int i = 0; i < MusicClipList.Count; i++)
            {
                AudioClip clip = MusicClipList[i];
                if (clip.name == resName)
                {
                    // 有已播放的音效资源
                    PlayMusicNoFadeInCallBack(clip);
                    Log.D("PlayBGMusicNoFadeIn:{0}", resName);
                    return;
                }
            }
        }
        else
        {
            MusicClipList = new List<AudioClip>();
        }

        AssetsMgr.Instance.GetAudioAsset(resName, OnBGmusicNoFadeInCallBack);
    }

    private void OnBGmusicNoFadeInCallBack(List<AudioClip> go)
    {
        if (go == null)
            return;

        AudioClip clip = go[0];
        PlayMusicNoFadeInCallBack(clip);
    }

    /// <summary>
    /// 背景音乐 不带淡入
    /// </summary>
    /// <param name="clip"></param>
    private void PlayMusicNoFadeInCallBack(AudioClip clip)
    {
        if (clip != null)
        {
            if (MusicClipList == null)
            {
                MusicClipList = new List<AudioClip>();
            }
            MusicClipList.Add(clip);

            AudioSource src = null;
            AudioSource tmp = null;
            // Old sources fade out over one second and are destroyed afterwards, while the new
            // source starts at once at the full music volume.
            for (int m = 0; m < m_MusicList.Count; m++)
            {
                tmp = m_MusicList[m];
                if (tmp != null)
                {
                    StopSound(tmp, true, 1);
                }
            }
            m_MusicList.Clear();

            if (src == null)
            {
                src = m_bg_music.AddComponent<AudioSource>();
            }

            if (src != null)
            {
                src.playOnAwake = false;
                src.clip = clip as AudioClip;
                src.loop = true;
                src.volume = m_fMusicVolume;
                src.Play();
            }
            m_MusicList.Add(src);
        }
    }

    /// <summary>
    /// 停止播放背景音乐
    /// </summary>
    public void StopBgMusic()
    {
        // Any running volume tween is removed first, so it cannot raise the volume again. Each
        // source is then zeroed and destroyed after 0.2 s; the list entries stay until Update
        // prunes them.
        if (m_bg_music != null)
        {
            TweenVolume TWV = m_bg_music.GetComponent<TweenVolume>();
            if (TWV)
            {
                Destroy(TWV);
            }
        }
        AudioSource arc = null;
        for (int i = 0; i < m_MusicList.Count; i++)
        {
            arc = m_MusicList[i];
            if (arc != null)
            {
                arc.volume = 0;
                StopSound(arc, false, 0.2f);
            }
        }
    }
    #endregion
    /// <summary>
    /// 播放声音（清除之前的）
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="volume"></param>
    /// <param name="isLoop"></param>
    /// <param name="removeall"></param>
    public void playSound(AudioClip clip, float volume = 1f, bool isLoop = false, bool removeall = false)
    {
        // Each call adds a new AudioSource to the effects object. Its loop flag comes from
        // m_soundIsloop and its volume from m_fSoundVolume, as last set by PlayEffectSound or the
        // SoundVolume setter.
        if (clip != null)
        {
            if (removeall)
            {
                StopAllSound();
            }
            AudioSource src = null;
            if (src == null)
            {
                src = m_sound.AddComponent<AudioSource>();
            }
            if (src != null)
            {
                src.playOnAwake = false;
                src.clip = clip as AudioClip;
                src.loop = m_soundIsloop;
                src.volume = m_fSoundVolume;
                src.Play();
                m_SoundList.Add(src);
            }
        }
    }

    /// <summary>
    /// 停止所有的音效
    /// </summary>
    public void StopAllSound()
    {
        // Destroys sources that are playing or already destroyed. Stopped ones stay in the list
        // for Update to prune.
        int i = 0;
        AudioSource arc = null;
        int nNum = m_SoundList.Count;
        for (i = nNum - 1; i >= 0; i--)
        {
            arc = m_SoundList[i];
            if (null == arc || arc.isPlaying)
            {
                if (null != arc)
                {
                    Destroy(arc);
                }
                m_SoundList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// music/UI_BUTTON 播放UI循环声音
    /// </summary>
    /// <param name="clip">Clip.</param>
    /// <param name="removeall">If set to <c>true</c> removeall.</param>
    public void playUILoopSound(AudioClip clip,  bool removeall = false)
    {
        // With removeall set, finished sources are dropped first, as Update does. The new source
        // loops only when removeall is true.
        if (clip != null)
        {
            int i = 0;
            AudioSource arc = null;
            if (removeall)
            {
                int nNum = m_SoundList.Count;
                for (i = nNum - 1; i >= 0; i--)
                {
                    arc = m_SoundList[i];
                    if (null == arc || false == arc.isPlaying)
                    {
                        if (null != arc)
                        {
                            Destroy(arc);
                        }
                        m_SoundList.RemoveAt(i);
                    }
                }
            }

            AudioSource src = null;
            if (src == null)
            {
                src = m_sound.AddComponent<AudioSource>();
            }
            if (src != null)
            {
                src.playOnAwake = false;
                src.clip = clip as AudioClip;
                src.loop = removeall;
                src.volume = m_fSoundVolume;
                src.Play();
                m_SoundList.Add(src);
            }
        }
    }

    /// <summary>
    /// 移除所有的音效
    /// </summary>
    public void RemoveAllSound()
    {
        // Destroys every listed source, whatever its state, and leaves the list empty.
        int i = 0;
        AudioSource arc = null;
        int nNum = m_SoundList.Count;
        for (i = nNum - 1; i >= 0; i--)
        {
            arc = m_SoundList[i];
            if (null != arc)
            {
                Destroy(arc);
            }
            m_SoundList.RemoveAt(i);
        }
    }

    /// <summary>
    /// 移除音效
    /// </summary>
    public void RemoveSound()
    {
        // Destroys one AudioSource found on the effects object; its m_SoundList entry becomes null
        // and is dropped by the next prune.
        AudioSource arc = m_sound.GetComponent<AudioSource>();
        if (null != arc)
        {
            Destroy(arc);
        }
    }

    /// <summary>
    /// 获取音效是否允许播放
    /// </summary>
    /// <returns></returns>
    public bool GetCanPlayEffectSound()
    {
        return m_isCanPlaySoundEffect;
    }

    /// <summary>
    /// 设置音效允许播放
    /// </summary>
    public void SetCanPlayEffectSound(bool canPlay)
    {
        m_isCanPlaySoundEffect = canPlay;
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="resName">音效资源:名字</param>
    /// <param name="isLoop"></param>
    /// <param name="volume"></param>
    public void PlayEffectSound(string resName, bool isLoop, float volume)
    {
        // Both the permission flag and the on/off flag must be true; "None", "none" and the empty
        // string are ignored.
        if (!m_isCanPlaySoundEffect)
            return;

        if (!m_bIsPlaySoundEffect)
            return;

        if (null == m_sound)
            return;

        if ("None" == resName || "none" == resName)
            return;

        if (string.Empty == resName)
            return;

        // The caller's volume becomes the stored effect volume without clamping, so after a call
        // with 0.3, later effects also play at 0.3.
        m_fSoundVolume = volume;

        m_soundIsloop = isLoop;
        if (AudioClipList != null)
        {
            for (int i = 0; i < AudioClipList.Count; i++)
            {
                AudioClip clip = AudioClipList[i];
                if (clip.name == resName)
                {
                    // 有已播放的音效资源
                    playSound(clip, volume, isLoop);
                    return;
                }

            }
        }
        else
        {
            AudioClipList = new List<AudioClip>();
        }

        // On a cache miss, OnSoundCallBack caches the loaded clip and plays it.
        AssetsMgr.Instance.GetAudioAsset(resName, OnSoundCallBack);

    }
    /// <summary>
    /// 停止某个音效
    /// </summary>
    /// <param name="resName"></param>
    public void StopEffectSound(string resName)
    {
        // Stops only the first source with a matching clip name; other sources with that clip keep
        // playing. The stopped source stays listed until Update prunes it.
        for (int i = 0; i < m_SoundList.Count; i++)
        {
            AudioSource src = m_SoundList[i];
            if (src == null || src.clip == null)
                continue;

            if (src.clip.name == resName)
            {
                src.Stop();
                return;
            }
        }
    }

    /// <summary>
    /// 新加音效资源载入回调
    /// </summary>
    /// <param name="go"></param>
    private void OnSoundCallBack(List<AudioClip> go)
    {
        if (go == null)
            return;

        if (go.Count <= 0)
            return;

        AudioClip clip = go[0];
        // Only a loaded clip is cached, so later lookups by name never read a null entry.
        if (clip != null)
        {
            AudioClipList.Add(clip);
            // playSound reads m_soundIsloop and m_fSoundVolume when the load completes, so a
            // PlayEffectSound call made in between decides the loop flag and the volume.
            playSound(clip, 1f);
        }
    }

    /// <summary>
    /// 动态调整背景音乐的音量(帮配音)
    /// </summary>
    /// <param name="volume"></param>
    public void ModifyBgMusicVolume(float volume)
    {
        // Clamps to 0..1, so 1.3 becomes 1. Only the live sources change; m_fMusicVolume stays as
        // it was, so the next track uses it again.
        if (volume < 0f)
            volume = 0f;
        if (volume > 1f)
            volume = 1f;

        int j = 0;
        int nNum = m_MusicList.Count;
        for (j = 0; j < nNum; j++)
        {
            AudioSource src = m_MusicList[j];
            src.volume = volume;
        }
    }

    /// <summary>
    /// 修改所有音量
    /// </summary>
    public void ModifyVolume(float musicvolume, float volume)
    {
        // Both setters clamp their values, but NGUITools.soundVolume receives the raw value, even
        // when IsPlaySoundEffect is off.
        MusicVolume = musicvolume;
        SoundVolume = volume;
        NGUITools.soundVolume = volume;
    }

    /// <summary>
    /// 播放UI声音
    /// </summary>
    public AudioSource PlayUISound(AudioClip clip, float volume, bool isLoop)
    {
        if (null == m_ui_sound)
            return null;

        if (clip != null)
        {
            // Finished UI sources are reclaimed here rather than in Update.
            foreach (AudioSource src in m_ui_sound.GetComponents<AudioSource>())
            {
                if (false == src.isPlaying)
                {
                    src.Stop();
                    Destroy(src);
                }
            }
            AudioSource src1 = m_ui_sound.AddComponent<AudioSource>();
            if (src1 != null)
            {
                src1.playOnAwake = false;
                src1.clip = clip as AudioClip;
                src1.loop = isLoop;
                src1.rolloffMode = AudioRolloffMode.Linear;
                // The volume is scaled by the effect volume: 0.5 with the default 0.1 gives 0.05.
                // The source is returned so that the caller can stop it later.
                src1.volume = volume * m_fSoundVolume;
                src1.Play();
            }
            return src1;
        }
        return null;
    }

    /// <summary>
    /// 停止UI声音
    /// </summary>
    public void StopUISound(AudioClip clip)
    {
        // Matches by clip reference, then stops and destroys every matching source.
        foreach (AudioSource src in m_ui_sound.GetComponents<AudioSource>())
        {
            if (src != null && src.clip == clip)
            {
                src.Stop();
                Destroy(src);
            }
        }
    }

    /// <summary>
    /// 淡出结束关闭声音
    /// </summary>
    /// <param name="arc">Arc.</param>
    /// <param name="isFadeOut">是否淡出</param>
    /// <param name="fFadeOutTime">淡出时间</param>
    public void StopSound(AudioSource arc, bool isFadeOut, float fFadeOutTime)
    {
        // A fade-out tweens the music object and destroys the source after fFadeOutTime. Without a
        // fade, destruction waits zero seconds, which still means a later frame.
        if (arc != null)
        {
            if (isFadeOut)
            {
                FadeSound(this.gameObject, arc, false, fFadeOutTime);
                StartCoroutine(FadeOutDelete(fFadeOutTime, arc));
            }
            else
            {
                StartCoroutine(FadeOutDelete(0f, arc));
            }
        }
    }

    /// <summary>
    /// After the delay the source is stopped. When the delay was positive, the music object's tween
    /// is removed too, even if the source belongs to the effects object.
    /// </summary>
    private IEnumerator FadeOutDelete(float fTime, AudioSource arc)
    {
        yield return new WaitForSeconds(fTime);
        if (arc != null)
        {
            arc.Stop();
            if (fTime > 0f)
            {
                TweenVolume twv = m_bg_music.GetComponent<TweenVolume>();
                if (twv)
                    Destroy(twv);
            }

            Destroy(arc);
        }
    }

    /// <summary>
    /// Trace: the volume starts at 0.1; after 0.5 s a tween runs to m_fMusicVolume over 0.5 s, and
    /// the tween component is removed 0.5 s later.
    /// </summary>
    private IEnumerator FadeInPlay(float fTime, AudioSource arc)
    {
        if (arc != null)
        {
            arc.volume = 0.1f;
            arc.Play();
            yield return new WaitForSeconds(fTime);

            TweenVolume.Begin(m_bg_music, fTime, m_fMusicVolume);

            yield return new WaitForSeconds(fTime);
            Destroy(m_bg_music.GetComponent<TweenVolume>());
        }
    }

    public void PlayUISound(string name, bool removeall)
    {
    }

}
