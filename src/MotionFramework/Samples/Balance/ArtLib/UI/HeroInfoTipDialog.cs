using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 敌人提示：按住敌人头像时显示UIInfo.ShowTipEnemyDef，位于UIInfo.ShowTipInfoPos处
    /// </summary>
    public class HeroInfoTipDialog : MonoBehaviour
    {
        public UILabel labName;
        public UILabel labLevel;
        public UILabel labDescription;

        private void OnEnable()
        {
            EnemyDef data = UIInfo.ShowTipEnemyDef;
            if (UIInfo.ShowTipInfoPos != null)
            {
                transform.position = UIInfo.ShowTipInfoPos.position;
            }
            labName.text = data.HeroData.Name;
            labLevel.text = "Lv." + data.Level;
            labDescription.text = data.HeroData.Description;
        }
    }
}
