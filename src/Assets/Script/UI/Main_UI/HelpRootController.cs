/*
 * Shows guide overlays. Each HelpContainer maps a HelpType to HelpName prefabs, which
 * SetHelpActive finds or loads into the static HelpGO cache and switches on or off. InitHelp
 * closes the current help and opens the first container of the requested type. ShowHelp shows it
 * again and narrows the NGUI camera's event mask to HelpLayer. CloseHelp hides it and restores
 * MenuLayer or DialogLayer, depending on MainNGUIController's current dialog. isShowing follows
 * HoldUI and ResumeHoldUI.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
using XPlugin;

namespace UI
{
    /// <summary>
    /// Serializable so that the type and its prefab names can be set in the inspector.
    /// </summary>
    [System.Serializable]
    public class HelpContainer
    {
        /// <summary>
        /// 提示类型
        /// </summary>
        public HelpType type;

        /// <summary>
        /// 提示物品
        /// </summary>
        public HelpName[] helpItems;
    }

    public class HelpRootController : MonoBehaviour
    {
        /// <summary>
        /// UI面板预制体
        /// </summary>
        public HelpContainer[] Helps;

        /// <summary>
        /// 当前帮助
        /// </summary>
        private HelpContainer CurrentHelp;

        /// <summary>
        /// 帮助根面板
        /// </summary>
        public UIPanel HelpRootPanel;

        /// <summary>
        /// NGUI相机事件掩码
        /// </summary>
        public LayerMask MenuLayer;

        /// <summary>
        /// Mask restored when help closes while a dialog is open.
        /// </summary>
        public LayerMask DialogLayer;

        /// <summary>
        /// The only layers that receive clicks while help holds the UI.
        /// </summary>
        public LayerMask HelpLayer;

        /// <summary>
        /// 是否显示帮助系统
        /// </summary>
        private bool isShowing = false;

        /// <summary>
        /// ui界面大小
        /// </summary>
        private Vector2 uiViewSize;

        /// <summary>
        /// 实例
        /// </summary>
        public static HelpRootController instance;

        /// <summary>
        /// NGUI帮助预制体缓存
        /// </summary>
        public static Dictionary<HelpName, GameObject> HelpGO = new Dictionary<HelpName, GameObject>();

        void Awake()
        {
            instance = this;

            // The view size is fixed at 1920 by 1080 here and is not recalculated elsewhere in
            // this class.
            CalculateViewSize();
        }

        /// <summary>
        /// 显示指定帮助
        /// </summary>
        /// <param name="_type"></param>
        public void InitHelp(HelpType _type)
        {
            // Any open help is closed first, which also restores the event mask and calls
            // OnControllerClosed, even when no container matches _type afterwards.
            CloseHelp();
            for (int i = 0; i < Helps.Length; i++)
            {
                if (Helps[i].type == _type)
                {
                    CurrentHelp = Helps[i];
                    // Only the first container with this type is shown; InitHelp does not call
                    // HoldUI, while ShowHelp does.
                    SetHelpActive(CurrentHelp, true);

                    break;
                }
            }
        }

        public void SetInfo()
        {
            // Sends NGUI's OnClick message to the scene object named "target", then calls OnStart
            // on the Lua Game table.
            GameObject go = GameObject.Find("target") as GameObject;
            go.SendMessage("OnClick");
            XLua.LuaTable Game = XPlugin.XLua.LuaApp.Ins.GetObj<XLua.LuaTable>("Game");
            XLua.LuaFunction Game_OnStart = (XLua.LuaFunction)Game["OnStart"];
            Game_OnStart.Call();
        }

        /// <summary>
        /// 显示帮助界面
        /// </summary>
        public void ShowHelp()
        {
            // Without a current help, only the mask and the flag change.
            if (CurrentHelp != null)
            {
                SetHelpActive(CurrentHelp, true);
            }
            HoldUI();

            MainNGUIController.Instance.OnControllerShowed();
        }

        /// <summary>
        /// 是否正在显示帮助
        /// </summary>
        /// <returns></returns>
        public bool IsShowing()
        {
            return isShowing;
        }

        /// <summary>
        /// 关闭当前提示
        /// </summary>
        public void CloseHelp()
        {
            if (CurrentHelp != null)
            {
                SetHelpActive(CurrentHelp, false);
            }
            // Interaction is restored and the guide audio is closed even if no help was open.
            ResumeHoldUI();
            CurrentHelp = null;

            //新手引导音效
            AudioController.Instance.CloseGuideAudio();

            MainNGUIController.Instance.OnControllerClosed();
        }

        /// <summary>
        /// 保持帮助系统显示，禁止玩家进行单击操作
        /// </summary>
        public void HoldUI()
        {
            // Uses MainNGUICamera's camera, not a camera field of this class.
            MainNGUICamera.instance.NguiCamera.eventReceiverMask = HelpLayer;

            isShowing = true;
        }

        /// <summary>
        /// 帮助系统使用完成，还原交互
        /// </summary>
        public void ResumeHoldUI()
        {
            // The mask restored depends on whether a dialog is open at the moment help closes.
            if (MainNGUIController.Instance.CurrentDialogType == DialogType.None)
            {
                MainNGUICamera.instance.NguiCamera.eventReceiverMask = MenuLayer;
            }
            else
            {
                MainNGUICamera.instance.NguiCamera.eventReceiverMask = DialogLayer;
            }

            isShowing = false;
        }

        /// <summary>
        /// 设置帮助显示状态
        /// </summary>
        /// <param name="help"></param>
        /// <param name="isActive"></param>
        private void SetHelpActive(HelpContainer help, bool isActive)
        {
            // Same find-or-load caching as dialogs: a missing key gets a null entry, and a null
            // entry is filled by a name lookup or by LoadHelp, which places it under this
            // controller.
            for (int i = 0; i < help.helpItems.Length; i++)
            {
                if (!HelpGO.ContainsKey(help.helpItems[i]))
                {
                    HelpGO.Add(help.helpItems[i], null);
                }
                if (HelpGO[help.helpItems[i]] == null)
                {
                    GameObject go = GameObject.Find(help.helpItems[i].ToString()) as GameObject;
                    if (go == null)
                    {
                        go = LoadHelp(help.helpItems[i].ToString());
                    }
                    HelpGO[help.helpItems[i]] = go;
                }

                // Unlike dialogs, help items are switched directly, with no animation, reparenting
                // or depth change.
                HelpGO[help.helpItems[i]].SetActive(isActive);
            }
        }

        /// <summary>
        /// 加载帮助
        /// </summary>
        /// <param name="helpPath"></param>
        /// <returns></returns>
        public GameObject LoadHelp(string helpPath, Transform _parent = null)
        {
            Object asset = XPlugin.Update.UResources.Load<GameObject>("update/ngui/" + helpPath);
            GameObject go = UnityEngine.Object.Instantiate(asset) as GameObject;
            // The clone is renamed to the asset name so later Find calls with the HelpName text
            // match it.
            go.name = asset.name;

            go.transform.parent = _parent == null ? transform : _parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            UIWidget widget = go.GetComponent<UIWidget>();
            if (widget == null)
            {
                widget = go.AddComponent<UIWidget>();
            }
            widget.SetDimensions(1920, 1080);
            return go;
        }

        /// <summary>
        /// 清除帮助
        /// </summary>
        public void Reset()
        {
            // Destroys every child of this controller but leaves the HelpGO entries. Destroyed
            // objects compare equal to null in Unity, so SetHelpActive finds or loads them again.
            // CurrentHelp and the event mask are not changed here.
            isShowing = false;
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }
        }

        public void CalculateViewSize()
        {
            uiViewSize = new Vector2(1920f
                , 1080f);
        }

        public Vector2 UiViewSize
        {
            get
            {
                // Half the view size: (960, 540) for the fixed 1920 by 1080.
                return uiViewSize * 0.5f;
            }
        }
    }
}
