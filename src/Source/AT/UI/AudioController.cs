/*
 * Plays background music, one-shot sound effects and guide clips through three AudioSources, gated
 * by two sound and music switches saved in PlayerPrefs. Init must run first: until it sets inited,
 * both switch setters return without changing anything, so the default false flags block every
 * play method. Clips are loaded by name from update/audio/, and SetBKMusic picks a track or result
 * sound from the menu type and routes it through SetAudio. Scene loads toggle the AudioListener,
 * and app pause stops and resumes the music.
 */
using XPlugin.Update;
using UnityEngine;
using System;
using UnityEngine.Events;

/// <summary>
/// Each enumerator's name is compared, through ToString(), with the active scene's name in
/// OnSceneLoaded.
/// </summary>
public enum SceneName
{
    StartScene,
    DemoScene,
    GameScene,
    KingGameScene,
    HeroGameScene,
    TestScene,
    CameraTestScene,
    LoginScene,
    SwordScene,
    MenuBGScene,
    EmptyScene,
    MenuScene,
}

namespace UI
{
public class AudioController : MonoBehaviour
{
    private static AudioController instance;

    /// <summary>
    /// Returns the instance set in Awake and falls back to a scene search when the field is null;
    /// that search gives null when no AudioController exists.
    /// </summary>
    public static AudioController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AudioController>();
            }
            return instance;
        }
    }

    //声音或音乐开关发生变化时回调
    private Action<bool> _OnChange;
    /// <summary>
    /// Adding a handler calls it at once with the current IsAudioOn value, so a subscriber starts
    /// in sync. After that, handlers run only from the IsAudioOn setter, and only when the value
    /// actually changes.
    /// </summary>
    public event Action<bool> OnChange
    {
        add
        {
            _OnChange += value;
            value(IsAudioOn);
        }
        remove
        {
            _OnChange -= value;
        }
    }

    //背景音乐
    public AudioSource musicBG;
    //引导音效
    public AudioSource musicGuide;
    //音效
    public AudioSource musicShot;
    //音频监听者
    public AudioListener Listener;
    //是否初始化过了
    private bool inited = false;
    //最后播放的菜单类型
    private MenuType lastMenu;

    /// <summary>
    /// 是否允许播放声音
    /// </summary>
    private bool isAudioOn;
    public bool IsAudioOn
    {
        get { return isAudioOn; }
        set
        {
            // Before Init, assignments are dropped entirely, including the PlayerPrefs write.
            if (!inited)
				return;
            PlayerPrefs.SetInt("IsAudioOn", value ? 1 : 0);
            PlayerPrefs.Save();
            // Handlers get the new value before isAudioOn is updated, so reading IsAudioOn inside
            // a handler still returns the old value. Setting the same value again saves it but
            // notifies no one.
            if (isAudioOn != value && _OnChange != null)
            {
                _OnChange(value);
            }
            isAudioOn = value;
            //取消声音时，取消引导音效
            if (!value)
            {
                // Only the guide source is cut here; one-shot effects already playing on musicShot
                // keep going.
                musicGuide.Stop();
            }
        }
    }

    /// <summary>
    /// 是否允许播放背景音乐
    /// </summary>
    private bool isMusicOn;
    public bool IsMusicOn
    {
        get { return isMusicOn; }
        set
        {
            if (!inited)
				return;
            PlayerPrefs.SetInt("IsMusicOn", value ? 1 : 0);
            PlayerPrefs.Save();
            isMusicOn = value;
            // Turning music on starts the current menu's track through SetBKMusic(None). Turning
            // it off stops the source instead of pausing it, so the track starts from the
            // beginning when music is turned back on.
            if (value)
            {
                SetBKMusic(MenuType.None);
            }
            else
            {
                musicBG.Stop();
            }
        }
    }

    /// <summary>
    /// 场景加载完成事件
    /// 场景切换时会把AudioController卸载
    /// 每个场景都有音频监听者Listener
    /// 这里需要判断是否只有一个场景有监听者存在
    /// </summary>
    /// <param name="scene"></param>
    /// <param name="mode"></param>
    void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        //调试场景
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(SceneName.MenuScene.ToString())
            || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(SceneName.MenuBGScene.ToString())
            || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(SceneName.EmptyScene.ToString())
            || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("ClientTest"))
        {
            // The check reads the active scene, not the scene parameter, so with additive loads
            // the result depends on which scene is active. Only the four listed names enable this
            // listener.
            Listener.enabled = true;
        }
        else
        {
            Listener.enabled = false;
        }
    }


    void Awake()
    {
        // Subscribing makes the static SceneManager event hold a reference to this component;
        // OnDestroy releases it.
        instance = this;
        //当场景加载完毕时会调用AudioController的OnSceneLoaded方法
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDestroy()
    {
        // Clearing the field lets Instance search again, and unsubscribing stops the static event
        // from calling a destroyed component.
        instance = null;
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// 初始化音频配置
    /// </summary>
    public void Init()
    {
        if (inited)
            return;
        // inited is set before the assignments below because both setters ignore writes while it
        // is false. Missing keys default to 1, so sound and music start on, and setting IsMusicOn
        // to true also starts the current menu's music.
        inited = true;
        IsAudioOn = PlayerPrefs.GetInt("IsAudioOn", 1) == 1 ? true : false;               //默认开启
        IsMusicOn = PlayerPrefs.GetInt("IsMusicOn", 1) == 1 ? true : false;               //默认开启
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="_name">音效名</param>
    /// <param name="isBKMusic">是否是背景音乐</param>
    /// <param name="_state">音效状态[播放/暂停/停止]</param>
    public void SetAudio(AudioName _name, bool isBKMusic = false, AudioState _state = AudioState.Play)
    {
        SetAudio(_name.ToString(), isBKMusic, _state);
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="_name">音效名</param>
    /// <param name="isBKMusic">是否是背景音乐</param>
    /// <param name="_state">音效状态[播放/暂停/停止]</param>
    public void SetAudio(string _name, bool isBKMusic = false, AudioState _state = AudioState.Play)
    {
        // && binds tighter than ||, so effects are dropped when sound is off and background tracks
        // are dropped when music is off.
        if (!isBKMusic && !IsAudioOn || isBKMusic && !IsMusicOn)
            return;

        // Effects and music share the update/audio/ folder; a missing clip is logged and the call
        // then does nothing.
        AudioClip audio = UResources.Load<AudioClip>("update/audio/" + _name);
        if(audio == null)
        {
            Debug.LogError("update/audio/" + _name+"不存在！");
            return;
        }

        if (isBKMusic)
        {
            bool change = false;
            // The clip is swapped only when it differs, and Play restarts the source only after a
            // swap or when it isn't playing. Requesting the current track again therefore leaves
            // it running. Pause and Stop still swap in the requested clip first.
            if(musicBG.clip != audio)
            {
                musicBG.clip = audio;
                change = true;
            }
            musicBG.loop = true;
            switch (_state)
            {
                case AudioState.Play:
                    if (change || !musicBG.isPlaying)
                        musicBG.Play();
                    break;
                case AudioState.Pause:
                    musicBG.Pause();
                    break;
                case AudioState.Stop:
                    musicBG.Stop();
                    break;
            }
        }
        else
        {
            // Effects respond only to Play, and Pause and Stop requests are ignored. PlayOneShot
            // lets several effects overlap on musicShot.
            if (_state == AudioState.Play)
                musicShot.PlayOneShot(audio);
        }


    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="_menuType">传入菜单界面类型</param>
    public void SetBKMusic(MenuType _menuType = MenuType.None)
    {
        // A repeat of the last explicit menu type returns early, so two SetBKMusic(Victory) calls
        // play the win sound once. None always gets through and records the current menu as the
        // last one, so a later explicit call for that same menu is skipped.
        if (lastMenu == _menuType && _menuType != MenuType.None)
            return;

        if (_menuType == MenuType.None)
        {
            lastMenu = MainNGUIController.Instance.CurrentMenuType;
        }
        else
        {
            lastMenu = _menuType;
        }

        if (_menuType == MenuType.None)
        {
            //没有传入菜单类型时使用当前菜单类型
            _menuType = MainNGUIController.Instance.CurrentMenuType;
        }

        // Battle menus use the track named in the current map data. Result menus pause the
        // background and play their clip as a one-shot effect, which depends on IsAudioOn rather
        // than IsMusicOn. A current menu of None falls to the default menu music.
        switch (_menuType)
        {
            //地图战斗界面播放地图战斗背景音乐
            case MenuType.Play:
            case MenuType.ArenaPlay:
            case MenuType.MeleePVPPlay:
            case MenuType.WorldBossPlay:
            case MenuType.ConquestPlay:
                SetAudio(GameClient.Client.Game.MapData.BgMusic, true, AudioState.Play);
                break;
            //如果要播放战斗胜利、失败音频的话
            //那么当前地图的背景音乐就要停止
            //因为不需要循环播放音频
            case MenuType.Victory:
            case MenuType.MeleePVPResult:
            case MenuType.ArenaVictory:
                PauseBKMusic();
                SetAudio(AudioName.Audio_Adventure_Win, false, AudioState.Play);
                break;
            case MenuType.Defeat:
                PauseBKMusic();
                SetAudio(AudioName.Audio_Adventure_Fail, false, AudioState.Play);
                break;
            //默认播放主界面音频
            default:
                SetAudio(AudioName.Music_Menu, true, AudioState.Play);
                break;
        }
    }

    /// <summary>
    /// 背景音乐暂停
    /// </summary>
    public void PauseBKMusic()
    {
        musicBG.Pause();
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            musicBG.Pause();
        }
        else
        {
            // On resume, the track plays whenever music is on and the source is idle, including
            // after PauseBKMusic paused it for a result screen.
            if (IsMusicOn && !musicBG.isPlaying)
            {
                musicBG.Play();
            }
        }
    }

    /// <summary>
    /// 播放引导音效
    /// </summary>
    /// <param name="_name"></param>
    public void PlayGuideAudio(string _name)
    {
        if (!IsAudioOn)
            return;

        // Unlike SetAudio, an empty name or a missing clip returns without logging.
        if (string.IsNullOrEmpty(_name))
            return;

        AudioClip audio = UResources.Load<AudioClip>("update/audio/" + _name);
        if (audio == null)
        {
            return;
        }

        // Guide clips use their own source, so IsGuideAudioPlay and CloseGuideAudio track and stop
        // them apart from effects.
        musicGuide.PlayOneShot(audio);
    }

    /// <summary>
    /// 是否在播放引导音效
    /// </summary>
    public bool IsGuideAudioPlay
    {
        get
        {
            return musicGuide.isPlaying;
        }
    }

    /// <summary>
    /// 关闭引导音效
    /// </summary>
    public void CloseGuideAudio()
    {
        musicGuide.Stop();
    }

}

}
