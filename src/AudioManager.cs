/*
 * Plays background music on one AudioSource with frame-by-frame volume fades, and sound effects on
 * a pool of ten AudioSources, all added to one GameObject that is kept across scene loads.
 * Instance creates that object on first use under the "Boot" object. Init must run before any
 * playback: it adds the listener and sources, sizes the per-effect timestamp array and starts a
 * coroutine that loads one clip per AudioName member, then reports success through the given
 * handler. An effect's enum value indexes both the loaded clip list and its timestamp. Music fades
 * share isMusicTransfer and musicRoutine, so a new fade can stop the one in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {
    
    /// <summary>
    /// Each member name is loaded as Resources path "Audio/&lt;name&gt;", so a new member needs a
    /// clip asset of that exact name; its integer value is the index into SFXClipList and
    /// LastPlayTime.
    /// </summary>
    public enum AudioName
    {
        se_aircraft,
        se_accelerating_ribbon,
        se_aerocraft_bg,
        se_afraidofheight,
        se_aircraft_kwn,
        se_bomb,
        se_button,
        se_change_player,
        se_closedoor,
        se_countdown,
        se_currency,
        se_down,
        se_eat_crystal,
        se_eat_magnet_bg,
        se_eat_props,
        se_eat_redpacket,
        se_eat_spinach_bg,
        se_fail,
        se_footsteps,
        se_fragment_collection,
        se_gift,
        se_hit_bikini,
        se_hit_bumbersoll,
        se_hit_huntress,
        se_hit_robber,
        se_hurting,
        se_jump,
        se_jump_land,
        se_jump_play,
        se_mission_settle_gold,
        se_monkey,
        se_move,
        se_npc_hit,
        se_obstacle_broken,
        se_pet,
        se_player_upgrade,
        se_props_collection,
        se_props_upgrade,
        se_saveoliver,
        se_settle,
        se_sneer,
        se_savechild_end,
        se_number,
        se_seal,
        se_sprayingsteam,
        se_squirrel,
        se_star,
        se_start_game,
        se_start_saveoliver,
        se_success_bg,
        se_waiter,
        se_whale_down,
        se_whale_up,
        se_aircraft_end,
        se_aircraft_bxf,
        se_aircraft_sxh,
        se_bomb_bxf,
        se_bomb_kwn,
        se_bomb_sxh,
        se_catchup_witch,
        se_catchup_pluto,
        se_dead01_bxf,
        se_dead02_bxf,
        se_dead02_kwn,
        se_dead01_sxh,
        se_dead02_sxh,
        se_help_xh,
        se_hit_boss01,
        se_hit_boss02,
        se_hit_boss03,
        se_magnet_bxf,
        se_magnet_kwn,
        se_magnet_sxh,
        se_player_01,
        se_player_02,
        se_player_03,
        se_revive_bxf,
        se_revive_kwn,
        se_revive_sxh,
        se_savexh_end,
        se_springboard_bxf,
        se_springboard_kwn,
        se_springboard_sxh,
        se_win_bxf,
        se_win_kwn,
        se_win_sxh,
        se_witch_hit01,
        se_witch_hit03,
        se_eat_huluwa,
        se_eat_pikaqiu,
        se_eat_student,
        se_fire_ball,
        se_peak_head
    }

    /// <summary>
    /// Size of the effect pool: at most ten effects sound at once, and a play request made while
    /// all ten are busy is dropped.
    /// </summary>
    private const int SoundEffectCount = 10;
    /// <summary>
    /// Volume change per frame during a fade; a full fade from 1 to 0 takes 25 frames.
    /// </summary>
    private const float MusicTransferTime = 0.04f;

    private const string audioVolumeKey = "AudioVolume";
    private const string audioStateKey = "AudioState";

    private AudioListener MusicListener;
    private AudioSource BGMAudioSource;
    private List<AudioSource> SFXAudioSource;
    private List<AudioClip> SFXClipList = new List<AudioClip>();
    /// <summary>
    /// Time.time of the last accepted play for each AudioName, indexed by the enum value; every
    /// slot starts at 0.
    /// </summary>
    private float[] LastPlayTime;

    private static AudioManager _instance = null;
    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject(typeof(AudioManager).ToString(), typeof(AudioManager)).GetComponent<AudioManager>();
                // A GameObject named "Boot" must exist in the scene when Instance is first read.
                _instance.transform.parent = GameObject.Find("Boot").transform; ;
                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }
    }

    public void Init(PelroLix.TWEventHandler<PelroLix.ResultEventArgs> eventHandler)
    {
        MusicListener = gameObject.AddComponent<AudioListener>();
        BGMAudioSource = gameObject.AddComponent<AudioSource>();

        SFXAudioSource = new List<AudioSource>();
        for(int i=0; i<SoundEffectCount; i++)
        {
            SFXAudioSource.Add(gameObject.AddComponent<AudioSource>());
        }

        // One slot per AudioName member.
        LastPlayTime = new float[System.Enum.GetValues(typeof(AudioName)).Length];
        StartCoroutine(LoadSFXList(eventHandler));
    }

    private IEnumerator LoadSFXList(PelroLix.TWEventHandler<PelroLix.ResultEventArgs> eventHandler)
    {
        // Loading starts only after the current frame ends, then takes one clip per frame, so
        // effects requested before the handler fires may find no clip at their index.
        yield return new WaitForEndOfFrame ();
        string[] SoundList = System.Enum.GetNames(typeof(AudioName));
        for (int i = 0; i < SoundList.Length; i++)
        {
            yield return null;
            AudioClip ac = Resources.Load("Audio/" + SoundList[i], typeof(AudioClip)) as AudioClip;
            // The clip is renamed to its enum name.
            ac.name = SoundList[i].ToString ();
            SFXClipList.Add (ac);
        }
        // The handler receives a success result and a null second argument once every name has
        // been processed.
        eventHandler (new PelroLix.ResultEventArgs (true), null);
    }

    // 取得尚未播放的AudioSource
    private AudioSource GetUnusedAudioSource()
    {
        foreach (AudioSource aSource in SFXAudioSource)
        {
            if (!aSource.isPlaying)
            {
                return aSource;
            }
        }
        return null;
    }

    // 檢查音效是否能播歌
    private bool CheckLastPlayTime(AudioName audioName, float waitTime)
    {
        // Throttles repeats: with waitTime 0.5 and a last play at 10.0, a call at 10.3 gives 0.3,
        // which is not greater than 0.5, so it is refused; a call at 10.6 is accepted and 10.6 is
        // stored. With the default waitTime 0, a second call in the same frame is refused because
        // the difference is 0.
        int index = (int)audioName;

        if (Time.time - LastPlayTime[index] > waitTime)
        {
            LastPlayTime[index] = Time.time;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test as CheckLastPlayTime, but it does not record the time, so a caller can ask without
    /// using up the slot.
    /// </summary>
    public bool IsPlaySound(AudioName audioName, float waitTime)
    {
        int index = (int)audioName;
        if (Time.time - LastPlayTime[index] > waitTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Acts only when payPlatform is Android_MM: "0" stores 0 under both "Music" and "Audio", and
    /// any other string stores 1. The current mute flags stay as they are until InitMusic reads
    /// these keys again.
    /// </summary>
    public void SetMusic(string isMM)
    {
        if (SDKManager.Instance.payPlatform == PayPlatform.Android_MM)
        {

            if (isMM.Equals("0"))
            {
                PlayerPrefs.SetInt("Music", 0);
                PlayerPrefs.SetInt("Audio", 0);
            }

            else
            {
                PlayerPrefs.SetInt("Music", 1);
                PlayerPrefs.SetInt("Audio", 1);
            }
        }
    }

    #region BGM

    private bool isCloseAudio = false;
    private bool isCloseMusic = false;

    public void PlayLoginBGM()
    {
        InitMusic();
    }

    void InitMusic()
    {
        // A missing key reads as 1, so music and effects are on by default.
        isCloseMusic = (PlayerPrefs.GetInt("Music", 1) == 1) ? false : true;
        isCloseAudio = (PlayerPrefs.GetInt("Audio", 1) == 1) ? false : true;
        if (isCloseMusic == false)
            PlayMusic("bgm_mainmenu");
    }

    public void PlayMusic(string audioName)
    {
        if (isCloseMusic)
        {
            return;
        }

        if (isMusicTransfer)
        {
            // Ends the running music fade, including a pending fade callback, so only one fade
            // drives the volume.
            if (musicRoutine != null)
                StopCoroutine(musicRoutine);
            isMusicTransfer=false;
        }

        musicRoutine = StartCoroutine(MusicTransfer(audioName));
    }

    private bool isMusicTransfer;
    private Coroutine musicRoutine;

    /// <summary>
    /// Fades the current track down to zero, stops it, loads the new clip through ResourceLoader,
    /// starts it looping at volume 0, and fades it up to 1. If the clip does not load, the old clip
    /// stays assigned and only its volume is raised.
    /// </summary>
    private IEnumerator MusicTransfer(string audioName)
    {
        isMusicTransfer = true;
        while (BGMAudioSource.volume > 0)
        {
            BGMAudioSource.volume -= MusicTransferTime;
            yield return new WaitForEndOfFrame();
        }

        if (BGMAudioSource)
        {
            BGMAudioSource.Stop();
        }
        yield return new WaitForEndOfFrame();
        AudioClip clip = ResourceLoader.Instance.GetResource("Audio/" + audioName, true) as AudioClip;
        if (clip)
        {
            BGMAudioSource.clip = clip;
            BGMAudioSource.volume = 0;
            BGMAudioSource.loop = true;
            BGMAudioSource.Play();
        }

        while (BGMAudioSource.volume < 1)
        {
            BGMAudioSource.volume += MusicTransferTime;
            if (BGMAudioSource.volume >= 1)
            {
                BGMAudioSource.volume = 1;
            }
            yield return new WaitForEndOfFrame();
        }

        // If nothing is playing after the fade-in, a one-step transfer to volume 1 calls Play on
        // whatever clip the source still holds; the volume is already 1, so only the callback
        // runs.
        if (!BGMAudioSource.isPlaying)
        {
            musicRoutine = StartCoroutine(BGMVolumeTransfer(1, delegate()
            {
                BGMAudioSource.Play();
            }));
        }

        isMusicTransfer = false;
    }

    #endregion

    #region SFX

    /// <summary>
    /// When effects are muted, the call returns before the throttle check, so no timestamp is
    /// recorded.
    /// </summary>
    public void PlaySound(AudioName audioName, bool isLoop = false, float waitTime = 0.0f)
    {
        if (isCloseAudio)
        {
            return;
        }
        if (CheckLastPlayTime(audioName, waitTime))
        {
            PlaySound(System.Convert.ToInt32(audioName), isLoop);
        }
    }

    /// <summary>
    /// Stops only the first pooled source that is playing this clip; any other copies of it keep
    /// playing.
    /// </summary>
    public void StopSound(AudioName audioName)
    {
        int ss = System.Convert.ToInt32(audioName);

        for (int i = 0; i < SFXAudioSource.Count; i++)
        {
            if (SFXAudioSource[i].isPlaying && SFXAudioSource[i].clip == GetAudioClip(ss))
            {
                SFXAudioSource[i].Stop();
                break;
            }
        }
    }

    /// <summary>
    /// Uses the first idle pool source; if none is idle, the request is silently dropped.
    /// </summary>
    void PlaySound(int audioIndex, bool isLooping)
    {
        AudioSource aSource = GetUnusedAudioSource();
        if (aSource != null)
        {
            aSource.loop = isLooping;
            aSource.clip = GetAudioClip(audioIndex);
            aSource.Play();
        }
    }

    /// <summary>
    /// An index with no loaded clip, for example before LoadSFXList has finished, yields null
    /// instead of an exception.
    /// </summary>
    private AudioClip GetAudioClip(int audioIndex)
    {
        try
        {
            return SFXClipList[audioIndex];
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    #endregion

    #region Music Set

    private delegate void VolumeChangeEvent();
    /// <summary>
    /// Moves the volume by 0.04 per frame toward the target, snaps to the target exactly, waits one
    /// more frame and then runs the callback. From 1 to 0.5: after twelve steps the volume is 0.52,
    /// the thirteenth step gives 0.48, and the volume is then set to 0.5.
    /// </summary>
    private IEnumerator BGMVolumeTransfer(float targetVolume, VolumeChangeEvent eventType = null)
    {
        isMusicTransfer = true;
        if (BGMAudioSource.volume > targetVolume)    // down
        {
            while (BGMAudioSource.volume > targetVolume)
            {
                BGMAudioSource.volume -= MusicTransferTime;
                yield return new WaitForEndOfFrame();
            }
        }
        else    // up
        {
            while (BGMAudioSource.volume < targetVolume)
            {
                BGMAudioSource.volume += MusicTransferTime;
                yield return new WaitForEndOfFrame();
            }

        }
        BGMAudioSource.volume = targetVolume;
        yield return new WaitForEndOfFrame();
        if(eventType!=null)
            eventType();

        isMusicTransfer = false;
    }

    /// <summary>
    /// Records the new fade as musicRoutine so a later PlayMusic, StopMusic or PauseMusic can stop
    /// it; a fade already running is not stopped here.
    /// </summary>
    public void ChangeBgmVolume(float volume)
    {
        musicRoutine = StartCoroutine(BGMVolumeTransfer(volume));
    }

    /// <summary>
    /// Fades to zero before calling Stop; it does nothing when music is not playing.
    /// </summary>
    public void StopMusic()
    {
        if (BGMAudioSource.isPlaying)
        {
            if (isMusicTransfer)
            {
                if (musicRoutine != null)
                    StopCoroutine(musicRoutine);
                isMusicTransfer = false;
            }
            musicRoutine = StartCoroutine(BGMVolumeTransfer(0, delegate()
            {
                BGMAudioSource.Stop();
            }));
        }
    }

    /// <summary>
    /// Same fade as StopMusic but ends with Pause, so a later Play resumes from the paused
    /// position.
    /// </summary>
    public void PauseMusic()
    {
        if (BGMAudioSource.isPlaying)
        {
            if (isMusicTransfer)
            {
                if (musicRoutine != null)
                    StopCoroutine(musicRoutine);
                isMusicTransfer = false;
            }
            musicRoutine = StartCoroutine(BGMVolumeTransfer(0, delegate()
            {
                BGMAudioSource.Pause();
            }));
        }
    }

    /// <summary>
    /// The volume is raised to 1 first, and Play is called in the callback one frame after that.
    /// </summary>
    public void ResumeMusic()
    {
        if(isCloseMusic)
        {
            return;
        }
        if (!BGMAudioSource.isPlaying)
        {
            musicRoutine = StartCoroutine(BGMVolumeTransfer(1, delegate()
            {
                BGMAudioSource.Play();
            }));
        }
    }

    /// <summary>
    /// Removes the music source component and empties both lists.
    /// </summary>
    public void OnDestroy()
    {
        Destroy(BGMAudioSource);
        BGMAudioSource = null;
        SFXAudioSource.Clear();
        SFXClipList.Clear();
    }

    /// <summary>
    /// Changes only the in-memory flag: effects already playing continue, and PlayerPrefs is not
    /// written.
    /// </summary>
    public void SetCloseAudio(bool closeAudio)
    {
        isCloseAudio = closeAudio;
    }

    /// <summary>
    /// Only affects later PlayMusic and ResumeMusic calls; music already playing is not stopped.
    /// </summary>
    public void SetCloseMusic(bool closeMusic)
    {
        isCloseMusic = closeMusic;
    }

    #endregion
}
