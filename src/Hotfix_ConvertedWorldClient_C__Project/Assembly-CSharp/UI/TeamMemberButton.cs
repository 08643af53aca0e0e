/*
 * A team-slot button on the fight-preparation board. Index 0 to 2 marks a slot, and -1 lets the
 * board pick a slot on drop. Clicking a slot calls MemberButton. Dragging from a slot lifts its
 * icon into FightPrepareBoard.movingIcon and removes that member. Dropping adds the moving icon's
 * hero to a slot and sends the icon flying there. Each method defers to its XLua hook when one is
 * set.
 */
using UnityEngine;
using XLua;
namespace UI
{
    public class TeamMemberButton : MonoBehaviour
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public int index;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick;
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_OnDrop;
        private static XLua.__Gen_Hotfix_Delegate89 __Hotfix0_OnDrag;
        public TeamMemberButton()
        {
            if (TeamMemberButton._c__Hotfix0_ctor != null)
            {
                TeamMemberButton._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private void OnClick()
        {
            if (TeamMemberButton.__Hotfix0_OnClick != null)
            {
                TeamMemberButton.__Hotfix0_OnClick.Invoke(this);
                return;
            }
            // Only indices 0 to 2 react to clicks. -1 and any other value do nothing.
            if (this.index >= 0 && this.index < 3)
            {
                FightPrepareBoard.instance.MemberButton(this.index);
            }
        }
        private void OnDrop(GameObject go)
        {
            if (TeamMemberButton.__Hotfix0_OnDrop != null)
            {
                TeamMemberButton.__Hotfix0_OnDrop.Invoke(this, go);
                return;
            }
            if (FightPrepareBoard.instance.movingIcon != null)
            {
                int num = this.index;
                // AutoAddTeamMember returns a slot or -1. On -1 nothing is added and movingIcon
                // stays set, so the icon keeps following the mouse until release flies it out.
                if (this.index == -1)
                {
                    num = FightPrepareBoard.instance.AutoAddTeamMember(FightPrepareBoard.instance.movingIcon.data.heroInfo);
                }
                if (num != -1)
                {
                    FightPrepareBoard.instance.AddTeamMember(num, FightPrepareBoard.instance.movingIcon.data.heroInfo);
                    FightPrepareBoard.instance.movingIcon.SetIconParent(num, true);
                    // Clearing movingIcon ends the drag, so the release check in HeroIconFlyItem
                    // no longer flies this icon out.
                    FightPrepareBoard.instance.movingIcon = null;
                }
            }
        }
        private void OnDrag(Vector2 delta)
        {
            if (TeamMemberButton.__Hotfix0_OnDrag != null)
            {
                TeamMemberButton.__Hotfix0_OnDrag.Invoke(this, delta);
                return;
            }
            if (this.index >= 0 && this.index <= 2)
            {
                if (FightPrepareBoard.instance.flyIcons[this.index] != null)
                {
                    FightPrepareBoard.instance.movingIcon = FightPrepareBoard.instance.flyIcons[this.index];
                    FightPrepareBoard.instance.movingIcon.FollowMouse();
                    // The slot's flyIcons entry is cleared as the icon is lifted. Later drag
                    // events on the same slot then find no icon and do nothing.
                    FightPrepareBoard.instance.flyIcons[this.index] = null;
                    FightPrepareBoard.instance.RemoveTeamMember(this.index);
                }
            }
        }
    }
}
