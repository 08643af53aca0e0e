/*
 * Passes a click on this button to the arena board singleton so it resets the arena cooldown.
 */
namespace UI
{
    using XLua;

    /// <summary>
    /// 点击刷新cd按钮时调用刷新cd。
    /// </summary>
    [Hotfix]
    public class ResetArenaCDButton : UnityEngine.MonoBehaviour
    {
        private void OnClick()
        {
            ArenaBoard.instance.ResetCD();
        }
    }
}
