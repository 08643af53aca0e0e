/*
 * On each enable, shows the enemy's hero name, level and description through the inherited Show.
 */
using GameClient;

namespace UI
{
    /// <summary>
    /// 敌人提示：按住敌人头像时显示UIInfo.ShowTipEnemyDef，位于UIInfo.ShowTipInfoPos处
    /// </summary>
    public class HeroInfoTipDialog : InfoTipDialog
    {
        private void OnEnable()
        {
            EnemyDef data = UIInfo.ShowTipEnemyDef;
            Show(data.HeroData.Name, data.Level, data.HeroData.Description);
        }
    }
}
