/*
 * Keeps a main-screen entry button's active state in step with whether the limited hero summon can
 * be shown, checking on enable and whenever the main controller reports a return to the bare main
 * menu. On click it queries the limited hero state first, and opens the summon menu only if that
 * query succeeds. It then loads the summon picture behind a waiting indicator.
 */
using UnityEngine;

/// <summary>
/// 在主界面上的按钮，用于判断是否可以展示活动召唤界面，并跳转到活动召唤界面
/// </summary>
public class ShowLimitHrBtn : MonoBehaviour
{
    private void Awake()
    {
        // Subscribed in Awake and removed only in OnDestroy, so the handler stays registered while
        // this object is inactive and can turn it back on.
        UI.MainNGUIController.Instance.OnBack += OnBack;
    }

    private void OnEnable()
    {
        SetData();
    }

    private void OnDestroy()
    {
        UI.MainNGUIController.Instance.OnBack -= OnBack;
    }

    void OnBack(UI.MainNGUIType last, UI.MainNGUIType now)
    {
        // Refreshes only when arriving at the main menu with no dialog open; any other transition
        // leaves the button as it is.
        if (now.menu == UI.MenuType.Main && now.dialog == UI.DialogType.None)
        {
            SetData();
        }
    }

    /// <summary>
    /// 根据活动召唤的时间特性设置是否显示入口图标
    /// </summary>
    void SetData()
    {
        if (GameClient.Client.LimitHero.CanShow)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
        // The top board is refreshed on every check, whether or not the active state changed.
        UI.MainMidTopBoard.ins.UpdateInfo();
    }

    /// <summary>
    /// 点击之后进入活动召唤界面
    /// </summary>
    void OnClick()
    {
        GameClient.Client.LimitHero.Query((ret) =>
        {
            var limitHeroInfo = GameClient.Client.LimitHero.limitHeroInfo;

            // The menu opens only when the query succeeded and the returned info exists and is
            // flagged for display; otherwise the click has no effect.
            if (ret && limitHeroInfo != null && limitHeroInfo.IsShow)
            {
                UI.MenuRootController.instance.ShowMenu(UI.MenuType.LimitHero);
                // The waiting indicator is shown before the picture load and closed inside its
                // callback, so it stays up until the texture arrives.
                UI.MainNGUIController.Instance.ShowWaiting();
                GameClient.LoadImgManager.Ins.LoadImage(limitHeroInfo.PictureURL, 
                    (tex)=> 
                    {
                        UI.LimitHeroBoard.instance.uiImgShow.mainTexture = tex;
                        UI.MainNGUIController.Instance.CloseWaiting();
                    });
            }
        });
    }
}
