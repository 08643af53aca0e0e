#if HotFightTest
#else
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using GameClient;
using Game;

namespace UI
{
    public class MainNGUIController : MonoBehaviour
    {
        public LayerMask layerNothing;
        public LayerMask layerHelp;
        public LayerMask layerLoad;
        public LayerMask layerDialog;
        public LayerMask layerMenu;
        public LayerMask layerTip;

        public delegate void OnChangeMenu(MainNGUIType last, MainNGUIType now);
        public OnChangeMenu OnBack;
        public OnChangeMenu OnShow;
        public OnChangeMenu OnClose;
        public OnChangeMenu AfterShow;
        public System.Action OnControllerShowed = () => { };
        public System.Action OnControllerClosed = () => { };

        private Stack<MainNGUIType> MainNGUIStack = new Stack<MainNGUIType>();

        private static MainNGUIController instance;

        public static MainNGUIController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType(typeof(MainNGUIController)) as MainNGUIController;
                }
                return instance;
            }
        }

        void Awake()
        {
            instance = this;
        }
        protected Dictionary<string, int> clickDic = new Dictionary<string, int>(); 
        // Use this for initialization
        void Start()
        {
            Application.targetFrameRate = 60;
            Client.Network.OnShowWaiting += ShowWaiting;
            Client.Network.OnCloseWaiting += CloseWaiting;

            Client.Network.OnShowError += OnError;
            Client.Network.OnShowTip += DialogRootController.instance.ShowTipDialog;
        }

        public void RegisterListener()
        {
            UIEventManager.instance.RegisterListener();
        }

        public void LoadSceneAsync(SceneName sceneName)
        {
            StartCoroutine(ToScene(sceneName.ToString()));
        }

        IEnumerator ToScene(string sceneName)
        {
            AsyncOperation sceneLoader = null;
            bool ret = false;
            System.Action<bool> reqCall = (r) => { ret = true; };
            XPlugin.Update.UResources.ReqSceneAsync(sceneName, reqCall);
            while (!ret)
            {
                yield return null;
            }
            sceneLoader = SceneManager.LoadSceneAsync(sceneName);
            yield return sceneLoader;
        }

        public void ShowWaiting()
        {
            UIInfo.ShowWaitingText = "连接中...";
            TipRootController.instance.ShowTip(TipType.Waiting, true);
        }

        public void ShowWaiting(string text)
        {
            UIInfo.ShowWaitingText = text;
            TipRootController.instance.ShowTip(TipType.Waiting, true);
        }

        public void CloseWaiting()
        {
            TipRootController.instance.CloseTip(TipType.Waiting);
        }

        public void OnError(string errMsg, string strButtonOK = "确定", System.Action okAction = null,
            string strButtonNO = "取消", System.Action noAction = null)
        {
            int count = (strButtonOK.Length > 0 ? 1 : 0) + (strButtonNO.Length > 0 ? 1 : 0);
            TipRootController.instance.ShowErrorTip(errMsg, okAction, noAction, count, strButtonOK, strButtonNO);
        }



        public void GetNewHero(HeroData _hero, ItemInfo _item = null)
        {
            UIInfo.ShowOnUIGetData.Add(new UIInfo.OnUIGetData(_hero, _item));
            if (this.CurrentMenuType != MenuType.GetHero)
            {
                MenuRootController.instance.ShowMenu(MenuType.GetHero);
            }
        }

        public void SetClick(bool isClick, string group = null)
        {
            if (string.IsNullOrEmpty(group))
            {
                if (clickDic.Count == 0)
                {
                    setClick(isClick);
                }
                else
                {
                    setClick(false);
                }
            }
            else
            {
                if (clickDic.ContainsKey(group))
                {
                    if (isClick == false)
                    {
                        clickDic[group]++;
                    }
                    else
                    {
                        clickDic[group]--;
                        if (clickDic[group] <= 0)
                        {
                            clickDic.Remove(group);
                        }
                    }
                }
                else
                {
                    if (isClick == false)
                    {
                        clickDic.Add(group, 1);
                    }
                }
                if (clickDic.Count == 0)
                {
                    setClick(true);
                }
                else
                {
                    setClick(false);
                }
            }
        }

        void setClick(bool isClick)
        {
            if (isClick)
            {
                if (HelpRootController.instance.IsShowing())
                {
                    MainNGUICamera.instance.NguiCamera.eventReceiverMask = layerHelp;
                }
                else if (LoadRootController.instance.CurrentType() != LoadType.None)
                {
                    MainNGUICamera.instance.NguiCamera.eventReceiverMask = layerLoad;
                }
                else if (CurrentDialogType != DialogType.None)
                {
                    MainNGUICamera.instance.NguiCamera.eventReceiverMask = layerDialog;
                }
                else if (CurrentMenuType != MenuType.None)
                {
                    MainNGUICamera.instance.NguiCamera.eventReceiverMask = layerMenu;
                }
            }
            else if (MainNGUICamera.instance.NguiCamera.eventReceiverMask != layerNothing)
            {
                MainNGUICamera.instance.NguiCamera.eventReceiverMask = layerNothing;
            }
        }

        public void MainBackButton()
        {
            if (MainNGUIStack.Count > 1)
            {
                if (MainNGUIStack.Peek().menu == MenuType.Adventure && MainNGUIStack.Peek().dialog == DialogType.None)
                {
                    UIInfo.BattleLevel = null;
                }
                MainNGUIType CurNGUIType = MainNGUIStack.Peek();

                MainNGUIType closeNGUI = new MainNGUIType(MenuType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None);
                closeNGUI.CopyFromType(MainNGUIStack.Pop());

                MainNGUIType preMainType = MainNGUIStack.Peek();

                closeNGUI.DifferentParams(preMainType);

                bool isChangeMenu = closeNGUI.menu != MenuType.None;

                if (OnClose != null)
                    OnClose(CurNGUIType, MainNGUIStack.Peek());

                SetNGUIActive(closeNGUI, false, isChangeMenu);

                SetNGUIActive(MainNGUIStack.Peek(), true, true);

                if (OnBack != null)
                    OnBack(CurNGUIType, MainNGUIStack.Peek());
            }
            else
            {
                MenuRootController.instance.ShowMenu(MenuType.Main);
            }
        }

        public void BackTo(MenuType _menu, DialogType _dialog = DialogType.None)
        {
            SetNGUIActive(MainNGUIStack.Peek(), false);
            while (MainNGUIStack.Count > 0 && (MainNGUIStack.Peek().menu != _menu || MainNGUIStack.Peek().dialog != _dialog))
            {
                MainNGUIStack.Pop();
            }
            if (MainNGUIStack.Count <= 0)
            {
                MainNGUIStack.Push(new MainNGUIType(MenuType.Main, DialogType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None));
            }
            SetNGUIActive(MainNGUIStack.Peek(), true);
        }

        private void BackTo(MainNGUIType[] _types)
        {
            MainNGUIType closeNGUI = new MainNGUIType(MenuType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None);
            closeNGUI.CopyFromType(MainNGUIStack.Peek());

            bool Quit = false;
            while (MainNGUIStack.Count > 1 && !Quit)
            {
                var type = MainNGUIStack.Pop();
                foreach (var item in _types)
                {
                    if ((item.dialog == DialogType.None && item.menu == MainNGUIStack.Peek().menu
                        && MainNGUIStack.Peek().dialog == DialogType.None) ||
                        (item.dialog != DialogType.None && item.dialog == MainNGUIStack.Peek().dialog))
                    {
                        Quit = true;
                        break;
                    }
                }
            }
            if (MainNGUIStack.Count <= 0)
            {
                MainNGUIStack.Push(new MainNGUIType(MenuType.Main, DialogType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None));
            }

            closeNGUI.DifferentParams(MainNGUIStack.Peek());

            bool isChangeMenu = closeNGUI.menu != MenuType.None;

            SetNGUIActive(closeNGUI, false, isChangeMenu);
            SetNGUIActive(MainNGUIStack.Peek(), true, true);
        }

        public void UIBackTo(params MainNGUIType[] _types)
        {
            BackTo(_types);
        }

        public void SetNGUIActive(MainNGUIType _type, bool _isActive, bool _isChangeMenu = true)
        {
            if (_type.menu != MenuType.None && _isChangeMenu)
            {
                MenuRootController.instance.SetMenuActive(_type.menu, _isActive);
                if (_isActive)
                {
                    if (MainNGUIStack.Peek().dialog == DialogType.None)
                    {
                        Client.EventMgr.SendEvent(EventEnum.UI_EnterMenu, _type.menu);
                    }

                    AudioController.Instance.SetBKMusic(_type.menu);
                }
            }
            if (_type.dialog != DialogType.None)
            {
                DialogRootController.instance.SetDialogActive(_type.dialogArray, _isActive);
            }
            this.SetClick(true);
        }

        public void SetNGUIStack(object _type, bool _isChangeStack = false, int _popIndex = 1)
        {
            MainNGUIType ngui = new MainNGUIType(MenuType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None);
            MainNGUIType curMain = MainNGUIStack.Count > 0 ? MainNGUIStack.Peek() : new MainNGUIType(MenuType.Main, DialogType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None);

            bool isChangeMenu = true;
            if (_type.GetType() == typeof(MenuType))
            {
                ngui.menu = (MenuType)_type;
                ngui.dialog = DialogType.None;
            }
            else if (_type.GetType() == typeof(DialogType))
            {
                if (MainNGUIStack.Count > 0)
                {
                    ngui.CopyFromType(MainNGUIStack.Peek());
                }
                else
                {
                    ngui.menu = MenuType.Main;
                }
                ngui.dialog = (DialogType)_type;
                isChangeMenu = false;
            }

            if (OnShow != null)
                OnShow(curMain, ngui);

            if (MainNGUIStack.Count > 0)
            {
                if (MainNGUIStack.Peek().Equals(ngui))
                {
                    return;
                }
                if (_type.GetType() == typeof(MenuType))
                {
                    SetNGUIActive(MainNGUIStack.Peek(), false, isChangeMenu);
                }
            }

            if (_isChangeStack && MainNGUIStack.Count > 1)
            {
                for (int i = 0; i < _popIndex; i++)
                {
                    if (MainNGUIStack.Count <= 1)
                    {
                        break;
                    }
                    MainNGUIStack.Pop();
                }
            }
            MainNGUIStack.Push(ngui);

            SetNGUIActive(ngui, true, isChangeMenu);

            if (AfterShow != null)
                AfterShow(curMain, ngui);
        }

        public MenuType CurrentMenuType
        {
            get
            {
                if (MainNGUIStack.Count > 0)
                {
                    return MainNGUIStack.Peek().menu;
                }
                return MenuType.None;
            }
        }

        public DialogType CurrentDialogType
        {
            get
            {
                if (MainNGUIStack.Count > 0)
                {
                    return MainNGUIStack.Peek().dialog;
                }
                return DialogType.None;
            }
        }

        public void ShowMenu(object[] types)
        {
            for (int i = 0; i < types.Length; i++)
            {
                if (types[i].GetType() == typeof(MenuType))
                {
                    MenuRootController.instance.ShowMenu((MenuType)types[i]);
                }
                else if (types[i].GetType() == typeof(DialogType))
                {
                    DialogRootController.instance.ShowDialog((DialogType)types[i]);
                }
            }
        }

        public void EnterGameScene()
        {
            HUDRoot.instance.ClearHUD();
            MenuRootController.instance.ClearMenuBoards();
            DialogRootController.instance.ClearDialog();
            LoadRootController.instance.ShowLoad(LoadType.Loading, true);
            switch (Client.Game.Mode)
            {
                case GameMode.Campaign:
                case GameMode.Trial:
                    MenuRootController.instance.ShowMenu(MenuType.Play);
                    break;
                case GameMode.Arena:
                case GameMode.GuildAcross:
                case GameMode.Mine:
                case GameMode.EvilArena:
                    MenuRootController.instance.ShowMenu(MenuType.ArenaPlay);
                    break;
                case GameMode.MeleePVP:
                    MenuRootController.instance.ShowMenu(MenuType.MeleePVPPlay);
                    break;
                case GameMode.WorldBoss:
                case GameMode.GuildBoss:
                    MenuRootController.instance.ShowMenu(MenuType.WorldBossPlay);
                    break;
                case GameMode.Conquest:
                    MenuRootController.instance.ShowMenu(MenuType.ConquestPlay);
                    break;
                default:
                    MenuRootController.instance.ShowMenu(MenuType.Play);
                    break;
            }
            clickDic.Clear();
        }

        public void BackToMainMenu(MenuType _menu, DialogType _dialog = DialogType.None)
        {
            HUDRoot.instance.ClearHUD();
            DialogRootController.instance.ClearDialog();
            MenuRootController.instance.ClearMenuBoards();
            BackTo(_menu, _dialog);
            clickDic.Clear();
        }

        public void BackToMainMenu(params MainNGUIType[] _types)
        {
            DialogRootController.instance.ClearDialog();
            MenuRootController.instance.ClearMenuBoards();
            MainNGUIController.Instance.BackTo(_types);

        }

        public void StartGame()
        {
            LoadingBar.instance.IsLoaded = true;
        }

        public void ShowVictory()
        {
            switch (Client.Game.Mode)
            {
                case GameMode.Campaign:
                case GameMode.Trial:
                    MenuRootController.instance.ShowMenu(MenuType.Victory);
                    break;
                case GameMode.MeleePVP:
                    MenuRootController.instance.ShowMenu(MenuType.MeleePVPResult);
                    break;
                case GameMode.Arena:
                case GameMode.Conquest:
                case GameMode.GuildAcross:
                case GameMode.Mine:
                case GameMode.EvilArena:
                    MenuRootController.instance.ShowMenu(MenuType.ArenaVictory);
                    break;
                case GameMode.Glory:
                    MenuRootController.instance.ShowMenu(MenuType.GloryVictory);
                    break;
                default:
                    MenuRootController.instance.ShowMenu(MenuType.Victory);
                    break;
            }
        }

        public void ShowDefeat()
        {
            switch (Client.Game.Mode)
            {
                case GameMode.Glory:
                    MenuRootController.instance.ShowMenu(MenuType.GloryDefeat);
                    break;
                case GameMode.Campaign:
                    if (UIInfo.ShowChapterType == CampaignType.Team)
                    {
                        MenuRootController.instance.ShowMenu(MenuType.Victory);
                    }
                    else
                    {
                        HUDRoot.instance.HideHUD();
                        UIInfo.IsTimeOut = false;
                        MenuRootController.instance.ShowMenu(MenuType.Defeat);
                    }
                    break;
                default:
                    {
                        HUDRoot.instance.HideHUD();
                        UIInfo.IsTimeOut = false;
                        MenuRootController.instance.ShowMenu(MenuType.Defeat);
                    }
                    break;
            }
        }

        public void ShowTimeUp()
        {
            switch (Client.Game.Mode)
            {
                case GameMode.WorldBoss:
                case GameMode.GuildBoss:
                    DialogRootController.instance.ShowDialog(DialogType.WorldBossEnd);
                    break;
                case GameMode.Campaign:
                    if (UIInfo.ShowChapterType == CampaignType.Team)
                    {
                        MenuRootController.instance.ShowMenu(MenuType.Victory);
                    }
                    else
                    {
                        DialogRootController.instance.ShowDialog(DialogType.TimeUp);
                    }
                    break;
                default:
                    DialogRootController.instance.ShowDialog(DialogType.TimeUp);
                    break;
            }
        }

        //仅用于NGUI菜单Load，然后复制出来，禁止在NGUI菜单以外调用
        public Object LoadMenuAsObject(string _name, ListItemName _path = ListItemName.None)
        {
            if (_path == ListItemName.None)
            {
                if (_name == null)
                {
                    Debug.LogError("*****MenuName为空!*****");
                    return null;
                }
                Object o = XPlugin.Update.UResources.Load<GameObject>("update/ngui/" + _name);
                if (o == null)
                {
                    Debug.LogError("*****Menu " + _name + "不存在!*****");
                    return null;
                }
                return o;
            }
            else
            {
                Object o = Resources.Load(_path.ToString());
                if (o == null)
                {
                    Debug.LogError("*****" + _path + "不存在!*****");
                    return null;
                }
                return o;
            }
        }

        public GameObject CopyGameObject(Transform _parent, GameObject _name)
        {
            GameObject Ins = Instantiate(_name) as GameObject;
            Ins.name = _name.name;
            Ins.transform.SetParent(_parent);
            Ins.transform.localScale = Vector3.one;
            Ins.transform.localPosition = Vector3.zero;
            return Ins;
        }

        public GameObject LoadMenuAsGameObject(Transform _parent, string _name, ListItemName _path = ListItemName.None)
        {
            Object o = LoadMenuAsObject(_name, _path);
            GameObject go = Instantiate(o) as GameObject;
            Game.LayerManager.SetLayerRecursion(go, 1 << _parent.gameObject.layer);
            go.name = o.name;
            go.transform.SetParent(_parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            return go;
        }

        public GameObject LoadGameObject(Transform _parent, string _name)
        {
            Object o = Resources.Load(_name);
            GameObject go = Instantiate(o) as GameObject;
            go.name = o.name;
            go.transform.SetParent(_parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            return go;
        }

        public void Reset()
        {
            clickDic.Clear();
            HelpRootController.instance.Reset();
            HUDRoot.instance.ClearHUD();
            DialogRootController.instance.Reset();
            MenuRootController.instance.Reset();
            MainNGUIStack.Clear();
            LoadRootController.instance.gameObject.SetActive(true);
            LoadRootController.instance.ShowLoad(LoadType.HomePage, true);
            WsClient.Ins.IsShowWating = false;
            BackGroundMovement.cachedPosition = -1;
            UIEventManager.instance.Reset();
            TipRootController.instance.CloseTip(TipType.BroadcastTip);
            UIInfo.IsFirstStart = false;
            SceneManager.LoadScene(SceneName.EmptyScene.ToString());
            this.SetClick(true);
        }

        public void ExitGame(UIBackType type = UIBackType.Back, MainNGUIType ngui = null)
        {
            switch (Client.Game.Mode)
            {
                case GameMode.Campaign:
                case GameMode.Trial:
                case GameMode.Arena:
                case GameMode.GuildAcross:
                case GameMode.Mine:
                case GameMode.EvilArena:
                    LoadRootController.instance.ShowLoad(LoadType.Loading, true);
                    StartCoroutine(ExitGameToUI(type, Client.Game.Mode, ngui));
                    break;
                case GameMode.MeleePVP:
                    if (!GameManager.ins.gameIsOver)
                    {
                        DialogRootController.instance.ShowDialog(DialogType.Notice, "实时角斗场正在进行中，是否确认退出？",
                        () =>
                        {
                            DialogRootController.instance.CloseDialog();
                            LoadRootController.instance.ShowLoad(LoadType.Loading, true);
                            StartCoroutine(ExitGameToUI(type, Client.Game.Mode, ngui));
                        }, null, 2, "确 定", "取 消");
                    }
                    else
                    {
                        LoadRootController.instance.ShowLoad(LoadType.Loading, true);
                        StartCoroutine(ExitGameToUI(type, Client.Game.Mode, ngui));
                    }
                    break;
                case GameMode.WorldBoss:
                case GameMode.GuildBoss:
                case GameMode.Glory:
                    LoadRootController.instance.ShowLoad(LoadType.Loading, true);
                    StartCoroutine(ExitGameToUI(type, Client.Game.Mode, ngui));
                    break;
                default:
                    LoadRootController.instance.ShowLoad(LoadType.Loading, true);
                    StartCoroutine(ExitGameToUI(type, Client.Game.Mode, ngui));
                    break;
            }
        }

        IEnumerator ExitGameToUI(UIBackType type, GameMode mode, MainNGUIType ngui = null)
        {
            yield return new WaitForSeconds(0.1f);
            HUDDepthSet.front = 0;
            switch (mode)
            {
                case GameMode.Campaign:
                    switch (type)
                    {
                        case UIBackType.Back:
                            MainNGUIController.Instance.BackToMainMenu(new MainNGUIType(MenuType.Adventure, DialogType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None),
                                new MainNGUIType(MenuType.None, DialogType.Equipment, DialogType.None, DialogType.None, DialogType.None, DialogType.None),
                                new MainNGUIType(MenuType.None, DialogType.GetPlace, DialogType.None, DialogType.None, DialogType.None, DialogType.None));
                            break;
                        case UIBackType.Retry:
                            MainNGUIController.Instance.BackToMainMenu(new MainNGUIType(MenuType.None, DialogType.GameLevelInfo, DialogType.None, DialogType.None, DialogType.None, DialogType.None));
                            break;
                        case UIBackType.Next:
                            MainNGUIController.Instance.BackToMainMenu(new MainNGUIType(MenuType.None, DialogType.GameLevelInfo, DialogType.None, DialogType.None, DialogType.None, DialogType.None));
                            break;
                        default:
                            {
                                BackToMainMenu(MenuType.Main, DialogType.None);
                            }
                            break;
                    }
                    Client.Game.CloseGame();
                    break;
                case GameMode.Arena:
                    MainNGUIController.Instance.BackToMainMenu(MenuType.Arena, DialogType.None);
                    Client.Game.CloseGame();
                    break;
                case GameMode.MeleePVP:
                    if (!GameManager.ins.gameIsOver)
                    {
                        UIInfo.ShowMeleeInfo.SendScoreToServer(true, (ret) =>
                        {
                            MainNGUIController.Instance.BackToMainMenu(MenuType.MeleePVP, DialogType.None);
                            Client.Game.CloseGame();
                            if (ret)
                            {
                                DialogRootController.instance.ShowDialog(DialogType.MeleePVPReward);
                            }
                        });
                    }
                    else
                    {
                        MainNGUIController.Instance.BackToMainMenu(MenuType.MeleePVP, DialogType.None);
                        Client.Game.CloseGame();
                        DialogRootController.instance.ShowDialog(DialogType.MeleePVPReward);
                    }
                    break;
                case GameMode.Trial:
                    switch (type)
                    {
                        case UIBackType.Back:
                            MainNGUIController.Instance.BackToMainMenu(new MainNGUIType(MenuType.Trials, DialogType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None),
                                new MainNGUIType(MenuType.Treasure, DialogType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None));
                            break;
                        case UIBackType.Retry:
                            MainNGUIController.Instance.BackToMainMenu(new MainNGUIType(MenuType.None, DialogType.GameLevelInfo, DialogType.None, DialogType.None, DialogType.None, DialogType.None));
                            break;
                        case UIBackType.Next:
                            MainNGUIController.Instance.BackToMainMenu(new MainNGUIType(MenuType.None, DialogType.GameLevelInfo, DialogType.None, DialogType.None, DialogType.None, DialogType.None));
                            break;
                        default:
                            {
                                BackToMainMenu(MenuType.Main, DialogType.None);
                            }
                            break;
                    }
                    Client.Game.CloseGame();
                    break;
                case GameMode.WorldBoss:
                    MainNGUIController.Instance.BackToMainMenu(MenuType.WorldBossInfo, DialogType.None);
                    Client.Game.CloseGame();
                    break;
                case GameMode.GuildBoss:
                    MainNGUIController.Instance.BackToMainMenu(MenuType.GuildBoss, DialogType.None);
                    Client.Game.CloseGame();
                    break;
                case GameMode.Conquest:
                    MainNGUIController.Instance.BackToMainMenu(MenuType.Conquest, DialogType.None);
                    Client.Game.CloseGame();
                    break;
                case GameMode.Glory:
                    transform.position = new Vector3(0, 0, 0);
                    MainNGUIController.Instance.BackToMainMenu(MenuType.Glory, DialogType.None);
                    Client.Game.CloseGame();
                    break;
                case GameMode.GuildAcross:
                    MainNGUIController.Instance.BackToMainMenu(MenuType.GuildAcross, DialogType.None);
                    Client.Game.CloseGame();
                    break;
                case GameMode.Mine:
                    MainNGUIController.Instance.BackToMainMenu(MenuType.Mine, DialogType.None);
                    Client.Game.CloseGame();
                    break;
                case GameMode.EvilArena:
                    MainNGUIController.Instance.BackToMainMenu(MenuType.EvilArena, DialogType.None);
                    Client.Game.CloseGame();
                    break;
                default:
                    MainNGUIController.Instance.BackToMainMenu(MenuType.Main, DialogType.None);
                    Client.Game.CloseGame();
                    break;
            }

            yield return null;

            if (ngui != null)
            {
                if (ngui.menu != MenuType.None)
                {
                    MenuRootController.instance.ShowMenu(ngui.menu);
                }
                if (ngui.dialog != DialogType.None)
                {
                    DialogRootController.instance.ShowDialog(ngui.dialog);
                }
            }
        }
    }
}
#endif
