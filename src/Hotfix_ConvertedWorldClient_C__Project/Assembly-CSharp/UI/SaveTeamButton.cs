/*
 * The confirm button of the fight-preparation board; its caption depends on the fight type and its
 * click calls FightPrepareBoard.SaveTeam. On enable, the five listed combat modes get a "Start
 * battle" label and every other FightClass gets "Save changes". The label is set only on enable,
 * so it picks up a new UIInfo.FightClass only when the button is enabled again. Each method defers
 * to its XLua hook when one is set.
 */
using UnityEngine;
using XLua;
namespace UI
{
    public class SaveTeamButton : MonoBehaviour
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public UILabel labButton;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick;
        public SaveTeamButton()
        {
            if (SaveTeamButton._c__Hotfix0_ctor != null)
            {
                SaveTeamButton._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private void OnEnable()
        {
            if (SaveTeamButton.__Hotfix0_OnEnable != null)
            {
                SaveTeamButton.__Hotfix0_OnEnable.Invoke(this);
                return;
            }
            switch (UIInfo.FightClass)
            {
                case FightPrepareClass.Adventure:
                case FightPrepareClass.ArenaBattle:
                case FightPrepareClass.Trials:
                case FightPrepareClass.WorldBoss:
                case FightPrepareClass.Conquest:
                    this.labButton.text = "开始战斗";
                    break;
                default:
                    this.labButton.text = "保存修改";
                    break;
            }
        }
        private void OnClick()
        {
            if (SaveTeamButton.__Hotfix0_OnClick != null)
            {
                SaveTeamButton.__Hotfix0_OnClick.Invoke(this);
                return;
            }
            FightPrepareBoard.instance.SaveTeam();
        }
    }
}
