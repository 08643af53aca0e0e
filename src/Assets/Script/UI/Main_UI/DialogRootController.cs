/*
 * Manages NGUI dialogs. Each DialogContainer maps a DialogType to the DialogName prefabs it shows.
 * SetDialogActive finds, loads and caches those objects, moves them under one of the dialogPanel
 * layers and sets their depth, or hides them through a close animation. The ShowDialog overloads
 * first store their arguments in UIInfo fields, switch the NGUI camera's event mask to DialogLayer
 * and then pass the type to MainNGUIController.SetNGUIStack. CloseDialog and CloseAllDialog also
 * go back through MainNGUIController. The static instance and the static DialogGO cache are shared
 * by every caller, so Awake must have run before other scripts use instance.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    /// <summary>
    /// 总体UI面板
    /// </summary>
    public class DialogRootController : MonoBehaviour
    {
        /// <summary>
        /// UI面板预制体
        /// </summary>
        public DialogContainer[] Dialogs;

        /// <summary>
        /// 对话框根面板
        /// </summary>
        public UIPanel DialogRootPanel;

        /// <summary>
        /// 对话框面板(0界面切换，1对话框1，2对话框2；顺序不可更改！！！)
        /// </summary>
        public UIPanel[] dialogPanel;

        /// <summary>
        /// 对话框背景
        /// </summary>
        public UIWidget[] dialogBK;

        /// <summary>
        /// NGUI相机
        /// </summary>
        public UICamera NGUICamera;

        /// <summary>
        /// NGUI相机事件掩码
        /// </summary>
        public LayerMask MenuLayer;

        /// <summary>
        /// Event mask put on the NGUI camera whenever a dialog is shown, so clicks reach only
        /// objects on these layers.
        /// </summary>
        public LayerMask DialogLayer;

        /// <summary>
        /// 控制器实例
        /// </summary>
        public static DialogRootController instance;

        /// <summary>
        /// 对话框预制体缓存(加载进来的UI)
        /// </summary>
        public static Dictionary<DialogName, GameObject> DialogGO = new Dictionary<DialogName, GameObject>();

        /// <summary>
        /// Replaces any camera set in the inspector with the UICamera that renders this object's
        /// own layer.
        /// </summary>
        void Awake()
        {
            instance = this;
            NGUICamera = NGUITools.FindCameraForLayer(gameObject.layer).gameObject.GetComponent<UICamera>();
        }

        /// <summary>
        /// 显示指定对话框
        /// </summary>
        /// <param name="type"></param>
        public void ShowDialog(DialogType type, bool isChangeStack = false)
        {
            // Clicks are limited to DialogLayer before the stack changes, so the menu underneath
            // stops responding while the dialog is up.
            NGUICamera.eventReceiverMask = DialogLayer;
            // isChangeStack is passed through unchanged; the other overloads call with its default
            // of false.
            MainNGUIController.Instance.SetNGUIStack(type, isChangeStack);
            MainNGUIController.Instance.OnControllerShowed();
        }

        /// <summary>
        /// 显示强化对话框(添加装备属性前后对比)
        /// </summary>
        /// <param name="type"></param>
        /// <param name="_info">原始符石信息</param>
        /// <param name="_data">原始物品信息</param>
        public void ShowDialog(DialogType type, RuneStoneInfo _info, ItemData _data = null)
        {
            // The rune stone and item are stored in UIInfo before ShowDialog runs, so they are in
            // place when the dialog opens; _data may be null.
            UIInfo.IsNewRuneStoneInfo = true;
            UIInfo.ShowRuneStoneInfo = _info;
            UIInfo.ShowItemData = _data;
            ShowDialog(type);
        }

        /// <summary>
        /// 显示弹出信息对话框
        /// </summary>
        /// <param name="type"></param>
        /// <param name="_data">数据ItemData</param>
        public void ShowDialog(DialogType type, ItemData _data)
        {
            // The received item is stored in UIInfo.ShowGetItemData before the dialog is shown.
            UIInfo.ShowGetItemData = _data;
            ShowDialog(type);
        }

        /// <summary>
        /// 显示升级界面
        /// </summary>
        /// <param name="type"></param>
        /// <param name="oldState"></param>
        /// <param name="newState"></param>
        public void ShowDialog(DialogType type, PlayerLevelState oldState, PlayerLevelState newState)
        {
            // Both level states are stored together, so old and new values are both set by the
            // time ShowTeamUp runs.
            UIInfo.PlayerOldLevel = oldState;
            UIInfo.PlayerNewLevel = newState;

            // Invoke calls ShowTeamUp by name after 0.01 seconds rather than at once, so the name
            // string must match the method; the dialog shown there is DialogType.TeamUp.
            Invoke("ShowTeamUp", 0.01f);
        }

        void ShowTeamUp()
        {
            ShowDialog(DialogType.TeamUp);
        }

        /// <summary>
        /// 显示提示对话框
        /// </summary>
        /// <param name="type"></param>
        /// <param name="text"></param>
        /// <param name="buttonCount">按钮数量</param>
        public void ShowDialog(DialogType type, string text, System.Action okAction=null,System.Action noAction=null, int buttonCount = 2, string strButtonOK="确 定",string strButtonNO="取 消")
        {
            // All six notice values are written before ShowDialog, so the dialog gets text,
            // callbacks, button count (default 2) and button captions together; null callbacks are
            // stored as null.
            UIInfo.NoticeText = text;
            UIInfo.NoticeOKAction = okAction;
            UIInfo.NoticeNOAction = noAction;
            UIInfo.NoticeButtonCount = buttonCount;
            UIInfo.NoticeButtonTextOK = strButtonOK;
            UIInfo.NoticeButtonTextNO = strButtonNO;
            ShowDialog(type);
        }

        /// <summary>
        /// 显示提示文字
        /// </summary>
        /// <param name="_text"></param>
        public void ShowTipDialog(string _text)
        {
            // Short text tips go to LoadRootController instead of opening a dialog, so the camera
            // mask and the dialog stack are untouched.
            LoadRootController.instance.ShowTextTip(_text);
        }
         

        /// <summary>
        /// 关闭当前对话框
        /// </summary>
        public void CloseDialog()
        {
            // MainBackButton is only called when a dialog is open; with DialogType.None nothing is
            // popped.
            if (MainNGUIController.Instance.CurrentDialogType != DialogType.None)
            {
                MainNGUIController.Instance.MainBackButton();
            }
            // Checked again after going back: if no dialog remains and the package menu is
            // current, the package view is refreshed.
            if (MainNGUIController.Instance.CurrentDialogType == DialogType.None
                && MainNGUIController.Instance.CurrentMenuType == MenuType.Package)
            {
                PackageBoard.instance.UpdatePackage();
            }
            // Runs on every call, even when no dialog was open.
            MainNGUIController.Instance.OnControllerShowed();
        }

        /// <summary>
        /// 关闭所有对话框
        /// </summary>
        public void CloseAllDialog()
        {
            // Returns to the current menu with no dialog in one call instead of closing dialogs
            // one by one.
            MainNGUIController.Instance.BackTo(MainNGUIController.Instance.CurrentMenuType, DialogType.None);
        }

        /// <summary>
        /// 设置对话框显示状态
        /// </summary>
        /// <param name="_types"></param>
        /// <param name="isActive"></param>
        public void SetDialogActive(DialogType[] _types, bool isActive)
        {
            // Only showing changes the event mask; hiding leaves it as it is.
            if (isActive) 
            {
                NGUICamera.eventReceiverMask = DialogLayer;
            }
            // Walks every dialog layer: the count-th entry of _types is applied on
            // dialogPanel[count], so _types needs at least dialogPanel.Length entries. A type with
            // no matching container is skipped for that layer.
            for (int count = 0; count < dialogPanel.Length; count++)
            {
                for (int i = 0; i < Dialogs.Length; i++)
                {
                    // Only the first container with a given type is used.
                    if (Dialogs[i].type == _types[count])
                    {
                        SetDialogActive(Dialogs[i], isActive, count);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Single-type variant: the matching container goes through the default index, so it is
        /// placed on dialogPanel[0].
        /// </summary>
        public void SetDialogActive(DialogType _type, bool isActive)
        {
            if(isActive)
            {
                NGUICamera.eventReceiverMask = DialogLayer;
            }
            for(int i = 0; i < Dialogs.Length; i++)
            {
                if(Dialogs[i].type == _type)
                {
                    SetDialogActive(Dialogs[i], isActive);
                    break;
                }
            }
        }

        /// <summary>
        /// Applies isActive to every DialogName of the container. An object is taken from the
        /// DialogGO cache, then from a scene object with the enum's name, and only then loaded
        /// under dialogPanel[index]. Showing moves it under dialogPanel[index]; hiding moves it
        /// under dialogPanel[0].
        /// </summary>
        private void SetDialogActive(DialogContainer dialog, bool isActive, int index = 0)
        {
            for(int i = 0; i < dialog.dialogItems.Length; i++)
            {
                // A null placeholder is added first so missing and empty entries take the same
                // path below; a destroyed cached object also compares equal to null in Unity and
                // is found or loaded again.
                if(!DialogGO.ContainsKey(dialog.dialogItems[i]))
                {
                    DialogGO.Add(dialog.dialogItems[i], null);
                }
                if(DialogGO[dialog.dialogItems[i]] == null)
                {
                    // The scene is searched by the enum name because LoadDialog renames its
                    // instances to the asset name.
                    GameObject go = GameObject.Find(dialog.dialogItems[i].ToString()) as GameObject;
                    if (go == null)
                    {
                        go = LoadDialog(dialog.dialogItems[i].ToString(), dialogPanel[index].transform);
                    }
                    DialogGO[dialog.dialogItems[i]] = go;
                }
                
                // Dialogs with a UIEffectDialog animate in and out; without one they are shown and
                // hidden directly.
                UIEffectDialog upT = DialogGO[dialog.dialogItems[i]].GetComponent<UIEffectDialog>();
                if (isActive)
                {
                    // DialogName.None entries send no UI_EnterDialog event but are still moved and
                    // activated.
                    if (dialog.dialogItems[i] != DialogName.None)
                    {
                        if (upT == null)
                        {
                            // With no animation component, the enter event is sent at once.
                            Client.EventMgr.SendEvent(EventEnum.UI_EnterDialog, dialog.type);
                        }
                        else
                        {
                            // 添加一个处理
                            if(MainNGUIController.Instance.CurrentDialogType == dialog.type && upT.type == UIEffectDialog.UIAnimationType.None)
                            {
                                // If this dialog is already current and its animation type is
                                // None, the event is sent now instead of waiting for onDone.
                                Client.EventMgr.SendEvent(EventEnum.UI_EnterDialog, dialog.type);
                            }
                            else
                            {
                                // Otherwise the event waits for the animation's onDone; a new
                                // handler is added on each such call and none is removed here.
                                upT.onDone += () =>
                                    {
                                        Client.EventMgr.SendEvent(EventEnum.UI_EnterDialog, dialog.type);
                                    };
                            }
                            
                        }
                    }

                    // Moved under the target layer on every show, also when it was cached under
                    // another layer.
                    DialogGO[dialog.dialogItems[i]].transform.parent = dialogPanel[index].transform;
                    if (DialogGO[dialog.dialogItems[i]].activeSelf != isActive)
                    {
                        // SetActive is only called when the state actually changes.
                        DialogGO[dialog.dialogItems[i]].SetActive(isActive);
                    }
                    else
                    {
                        if (upT != null)
                        {
                            // Already active but playing another animation, such as closing: the
                            // open animation is played instead.
                            if (upT.IsPlaying && upT.type != UIEffectDialog.UIAnimationType.OpenDialog)
                            {
                                upT.PlayUIAnimation(UIEffectDialog.UIAnimationType.OpenDialog);
                            }
                        }
                    }

                    UIPanel[] panels = DialogGO[dialog.dialogItems[i]].GetComponentsInChildren<UIPanel>();
                    for (int j = 0; j < panels.Length; j++)
                    {
                        // Rebases each child UIPanel on the layer's depth and keeps only its last
                        // digit as relative order. With a layer depth of 100, a child at 23
                        // becomes 103 and one at 7 becomes 107. Showing it again gives the same
                        // depths.
                        panels[j].depth = dialogPanel[index].depth + panels[j].depth % 10;
                    }

                    // Tells NGUI the parent changed, so widgets pick up their new panels after the
                    // move.
                    NGUITools.MarkParentAsChanged(DialogGO[dialog.dialogItems[i]]);
                }
                else
                {
                    if (upT != null)
                    {
                        // The close animation is played instead of deactivating; the object is not
                        // set inactive in this branch.
                        upT.PlayUIAnimation(UIEffectDialog.UIAnimationType.CloseDialog);
                    }
                    else 
                    {
                        if (DialogGO[dialog.dialogItems[i]].activeSelf != isActive)
                        {
                            DialogGO[dialog.dialogItems[i]].SetActive(isActive);
                        }
                    }
                    
                    // Hidden dialogs are parked under dialogPanel[0], whatever layer they were
                    // shown on.
                    DialogGO[dialog.dialogItems[i]].transform.parent = dialogPanel[0].transform;
                }
            }
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void ExitGame()
        {
            // Application.Quit has no effect while running in the Unity editor.
            Application.Quit();
        }

        /// <summary>
        /// 加载对话框
        /// </summary>
        /// <param name="dialogPath"></param>
        /// <returns></returns>
        public GameObject LoadDialog(string dialogPath, Transform _parent = null)
        {
            // Prefabs are loaded from the update/ngui/ folder by name; SetDialogActive passes the
            // DialogName text.
            Object asset = XPlugin.Update.UResources.Load<GameObject>("update/ngui/" + dialogPath);
            GameObject go = Object.Instantiate(asset) as GameObject;
            // The instance takes the asset's name instead of Unity's "(Clone)" suffix, so
            // GameObject.Find by that name matches later.
            go.name = asset.name;

            // Without a parent the dialog goes under this controller; the local transform is then
            // reset so it sits at the parent's origin at unit scale.
            go.transform.parent = _parent == null ? transform : _parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            UIWidget widget = go.GetComponent<UIWidget>();
            if (widget == null)
            {
                widget = go.AddComponent<UIWidget>();
            }
            // A UIWidget is added if needed and sized to 1920 by 1080.
            widget.SetDimensions(1920, 1080);
            return go;
        }

        /// <summary>
        /// 清空缓存
        /// </summary>
        public void ClearDialog()
        {
            // DialogGO is static, so this destroys cached objects no matter which instance loaded
            // them.
            foreach (GameObject go in DialogGO.Values)
            {
                Destroy(go.gameObject);
            }
            DialogGO.Clear();
        }

        public void Reset()
        {
            ClearDialog();
            // dialogBK[0] is left as it is; only entries from index 1 on are hidden.
            for(int i = 1; i < dialogBK.Length; i++)
            {
                dialogBK[i].gameObject.SetActive(false);
            }
        }
    }
}
