/*
 * Drives the menu layer of the NGUI interface. Each menu type maps to a list of panel names, whose
 * GameObjects are found in the scene, or loaded, the first time they are shown and then cached in
 * the static MenuGO dictionary. ShowMenu and BackMenu pass stack changes on to MainNGUIController,
 * and SetMenuActive turns a type's panels on or off. Awake sets the static instance and the camera
 * whose event mask the show methods reset to MenuLayer.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    /// <summary>
    /// 菜单类型与其面板
    /// </summary>
    [Serializable]
    public class MenuContainer
    {
        public MenuType type;
        public MenuName[] menuItems;
    }

    /// <summary>
    /// 菜单层
    /// </summary>
    public class MenuRootController : MonoBehaviour
    {
        /// <summary>
        /// 菜单列表
        /// </summary>
        public MenuContainer[] Menus;

        /// <summary>
        /// NGUI相机
        /// </summary>
        public UICamera NGUICamera;

        /// <summary>
        /// NGUI相机事件掩码
        /// </summary>
        public LayerMask MenuLayer;

        /// <summary>
        /// 控制器实例
        /// </summary>
        public static MenuRootController instance;

        /// <summary>
        /// 菜单面板缓存(加载进来的UI)
        /// </summary>
        public static Dictionary<MenuName, GameObject> MenuGO = new Dictionary<MenuName, GameObject>();

        void Awake()
        {
            instance = this;
            // Takes the UICamera that renders this object's layer.
            NGUICamera = NGUITools.FindCameraForLayer(gameObject.layer).gameObject.GetComponent<UICamera>();
        }

        /// <summary>
        /// 显示指定菜单
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isChangeStack">是否替换栈顶</param>
        /// <param name="popIndex">替换时弹出的层数</param>
        public void ShowMenu(MenuType type, bool isChangeStack = false, int popIndex = 1)
        {
            // Gives input back to the menu layer before the stack changes.
            NGUICamera.eventReceiverMask = MenuLayer;
            MainNGUIController.Instance.SetNGUIStack(type, isChangeStack, popIndex);
            MainNGUIController.Instance.OnControllerShowed();
        }

        /// <summary>
        /// 返回上一个界面
        /// </summary>
        public void BackMenu()
        {
            // 打开着的对话框由对话框层关闭（其下的背包随之刷新）
            if (MainNGUIController.Instance.CurrentDialogType != DialogType.None)
            {
                DialogRootController.instance.CloseDialog();
                return;
            }
            // With no dialog open, the stack itself is popped and the controller is told about it.
            MainNGUIController.Instance.MainBackButton();
            MainNGUIController.Instance.OnControllerClosed();
        }

        /// <summary>
        /// 设置菜单显示状态
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isActive"></param>
        public void SetMenuActive(MenuType type, bool isActive)
        {
            if (isActive)
            {
                NGUICamera.eventReceiverMask = MenuLayer;
            }
            for (int i = 0; i < Menus.Length; i++)
            {
                // Only the first container with a matching type is used.
                if (Menus[i].type == type)
                {
                    SetMenuActive(Menus[i], isActive);
                    break;
                }
            }
        }

        private void SetMenuActive(MenuContainer menu, bool isActive)
        {
            for (int i = 0; i < menu.menuItems.Length; i++)
            {
                MenuName name = menu.menuItems[i];
                GameObject go;
                MenuGO.TryGetValue(name, out go);
                if (go == null)
                {
                    // A panel that was never created needs no hiding, so hiding skips it instead
                    // of loading it.
                    if (!isActive)
                    {
                        continue;
                    }
                    // Uses an object already in the scene with the panel's name, and loads the
                    // panel only when none is found; the result is cached either way.
                    go = GameObject.Find(name.ToString());
                    if (go == null)
                    {
                        go = MainNGUIController.Instance.LoadMenuAsGameObject(transform, name.ToString());
                    }
                    MenuGO[name] = go;
                }
                // Calls SetActive only when the state actually differs.
                if (go.activeSelf != isActive)
                {
                    go.SetActive(isActive);
                }
            }
        }

        /// <summary>
        /// 清空缓存
        /// </summary>
        public void ClearMenuBoards()
        {
            // MenuGO is static, so this destroys panels cached through any instance, not only this
            // one.
            foreach (GameObject go in MenuGO.Values)
            {
                if (go != null)
                {
                    Destroy(go);
                }
            }
            MenuGO.Clear();
        }

        public void Reset()
        {
            ClearMenuBoards();
        }
    }
}
