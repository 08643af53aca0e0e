/*
 * Moves a hero icon on the fight-preparation screen between team slots and a drag layer. Movement
 * is driven by iconState, which the public methods set and Update reads each frame. In state 1 the
 * icon glides to the slot picked by SetIconParent and becomes state 2 on arrival. In state 3 it
 * flies out while fading until the object destroys itself, and in state 4 it follows the mouse
 * until the button is released. CheckParent then parents the icon under its slot or under
 * FightPrepareBoard's moveParent.
 */
using System;
using UnityEngine;
using XLua;
namespace UI
{
    public class HeroIconFlyItem : MonoBehaviour
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public FightHeroData data;
        /// <summary>
        /// States read by Update: 1 fly to slot, 2 settled, 3 fly out and fade, 4 follow the mouse.
        /// Any other value, including the starting 0, moves nothing.
        /// </summary>
        public int iconState;
        /// <summary>
        /// -1 means the icon holds no slot, so FlyOut skips removing a team member.
        /// </summary>
        public int teamIndex;
        /// <summary>
        /// Smoothing time in seconds for SmoothDamp. The fly-out uses double this value, which also
        /// sets the fade rate.
        /// </summary>
        private float flyTime;
        private Vector3 iniPos;
        private Vector3 vSpeed;
        private Transform iniParent;
        private bool isInMovePanel;
        private bool isShowLight;
        public UIProgressBar barHP;
        public CommonHeroIcon icon;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Start;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_Update;
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_CheckIconData;
        private static XLua.__Gen_Hotfix_Delegate708 __Hotfix0_SetIconParent;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_FollowMouse;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_FlyOut;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_FlyToMember;
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_CheckParent;
        public HeroIconFlyItem()
        {
            this.teamIndex = -1;
            this.flyTime = 0.1f;
            this.vSpeed = Vector3.zero;
            this.isInMovePanel = true;
            if (HeroIconFlyItem._c__Hotfix0_ctor != null)
            {
                HeroIconFlyItem._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private void Start()
        {
            if (HeroIconFlyItem.__Hotfix0_Start != null)
            {
                HeroIconFlyItem.__Hotfix0_Start.Invoke(this);
                return;
            }
        }
        private void Update()
        {
            if (HeroIconFlyItem.__Hotfix0_Update != null)
            {
                HeroIconFlyItem.__Hotfix0_Update.Invoke(this);
                return;
            }
            this.FlyToMember();
            this.CheckParent();
        }
        public void CheckIconData(FightHeroData _data)
        {
            if (HeroIconFlyItem.__Hotfix0_CheckIconData != null)
            {
                HeroIconFlyItem.__Hotfix0_CheckIconData.Invoke(this, _data);
                return;
            }
            this.data = _data;
            this.icon.SetData(_data.heroInfo);
            // The HP bar shows only for Conquest fights and is filled with the hero's
            // ConquestLife, which the NGUI bar reads as a 0 to 1 fraction.
            if (UIInfo.FightClass == FightPrepareClass.Conquest)
            {
                this.barHP.gameObject.SetActive(true);
                this.barHP.value = _data.heroInfo.ConquestLife;
            }
            else
            {
                this.barHP.gameObject.SetActive(false);
            }
            base.transform.localScale = Vector3.one;
        }
        public void SetIconParent(int _index, bool _isInMovePanel = true)
        {
            if (HeroIconFlyItem.__Hotfix0_SetIconParent != null)
            {
                HeroIconFlyItem.__Hotfix0_SetIconParent.Invoke(this, _index, _isInMovePanel);
                return;
            }
            this.teamIndex = _index;
            this.isInMovePanel = _isInMovePanel;
            // selectPos must have an entry at _index. This call only starts the flight;
            // reparenting happens later in CheckParent.
            this.iniParent = FightPrepareBoard.instance.selectPos[_index];
            this.iconState = 1;
        }
        public void FollowMouse()
        {
            if (HeroIconFlyItem.__Hotfix0_FollowMouse != null)
            {
                HeroIconFlyItem.__Hotfix0_FollowMouse.Invoke(this);
                return;
            }
            this.isInMovePanel = true;
            this.iconState = 4;
        }
        public void FlyOut()
        {
            if (HeroIconFlyItem.__Hotfix0_FlyOut != null)
            {
                HeroIconFlyItem.__Hotfix0_FlyOut.Invoke(this);
                return;
            }
            this.iconState = 3;
            if (this.teamIndex != -1)
            {
                // CheckTeamHeros runs even when teamIndex is -1 and no member is removed.
                FightPrepareBoard.instance.RemoveTeamMember(this.teamIndex);
            }
            FightPrepareBoard.instance.CheckTeamHeros();
        }
        private void FlyToMember()
        {
            if (HeroIconFlyItem.__Hotfix0_FlyToMember != null)
            {
                HeroIconFlyItem.__Hotfix0_FlyToMember.Invoke(this);
                return;
            }
            if (this.iconState == 1)
            {
                if (this.iniParent != null)
                {
                    if (base.transform.position != this.iniParent.position)
                    {
                        // vSpeed carries SmoothDamp's velocity between frames and is shared with
                        // the fly-out state.
                        base.transform.position = Vector3.SmoothDamp(base.transform.position, this.iniParent.position, ref this.vSpeed, this.flyTime);
                        // Distances are divided by lossyScale to measure them in local units.
                        // Within 2 units on both axes the icon snaps onto the slot, so the exact
                        // comparison succeeds on the next frame and the state becomes 2.
                        if (Mathf.Abs(base.transform.position.x - this.iniParent.position.x) / base.transform.lossyScale.x < 2f)
                        {
                            if (Mathf.Abs(base.transform.position.y - this.iniParent.position.y) / base.transform.lossyScale.y < 2f)
                            {
                                base.transform.position = this.iniParent.position;
                            }
                        }
                        // The slot highlight fires once the icon comes within 20 units on both
                        // axes. It fires again only after the icon has moved beyond 20 on both
                        // axes.
                        if (!this.isShowLight)
                        {
                            if (Mathf.Abs(base.transform.position.x - this.iniParent.position.x) / base.transform.lossyScale.x < 20f)
                            {
                                if (Mathf.Abs(base.transform.position.y - this.iniParent.position.y) / base.transform.lossyScale.y < 20f)
                                {
                                    FightPrepareBoard.instance.ShowTeamLight(this.teamIndex);
                                    this.isShowLight = true;
                                }
                            }
                        }
                        else if (Mathf.Abs(base.transform.position.x - this.iniParent.position.x) / base.transform.lossyScale.x > 20f)
                        {
                            if (Mathf.Abs(base.transform.position.y - this.iniParent.position.y) / base.transform.lossyScale.y > 20f)
                            {
                                this.isShowLight = false;
                            }
                        }
                    }
                    else
                    {
                        // Reaching the slot exactly settles the icon, and CheckParent then moves
                        // it under the slot.
                        this.iconState = 2;
                        this.isInMovePanel = true;
                        this.isShowLight = false;
                    }
                }
            }
            else if (this.iconState == 3)
            {
                // With a list entry, the icon glides toward it at double the smoothing time.
                // Without one, it drifts left by its own widget width every second.
                if (this.data.listGO != null)
                {
                    base.transform.position = Vector3.SmoothDamp(base.transform.position, this.data.listGO.transform.position, ref this.vSpeed, this.flyTime * 2f);
                }
                else
                {
                    base.transform.localPosition += new Vector3(-this.icon.widget.width * 1f * Time.deltaTime, 0f, 0f);
                }
                // Fade rate is 1.1 / (0.1 × 2) = 5.5 alpha per second, so from full alpha the icon
                // vanishes in about 0.18 s.
                this.icon.widget.alpha -= 1.1f / (this.flyTime * 2f) * Time.deltaTime;
            }
            else if (this.iconState == 4)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    // If movingIcon is already null, for example after TeamMemberButton.OnDrop has
                    // placed it, nothing is flown out.
                    if (FightPrepareBoard.instance.movingIcon != null)
                    {
                        FightPrepareBoard.instance.movingIcon.FlyOut();
                    }
                }
                else
                {
                    // Turns the mouse's screen position into a 0 to 1 viewport point, then into
                    // world space through the NGUI camera.
                    base.transform.position = MainNGUICamera.instance.NguiCamera.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(Input.mousePosition.x / (float)Screen.width, Input.mousePosition.y / (float)Screen.height, 0f));
                }
            }
            // Checked in every state, so any fade that reaches zero destroys the object.
            if (this.icon.widget.alpha <= 0f)
            {
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }
        private void CheckParent()
        {
            if (HeroIconFlyItem.__Hotfix0_CheckParent != null)
            {
                HeroIconFlyItem.__Hotfix0_CheckParent.Invoke(this);
                return;
            }
            // Settled icons and icons outside the move panel sit under their slot, and all others
            // sit under moveParent. Reparenting happens only when the parent differs, and NGUI is
            // told so its widgets look up their panel again.
            if (this.iconState == 2 || !this.isInMovePanel)
            {
                if (base.transform.parent != this.iniParent)
                {
                    base.transform.parent = this.iniParent;
                    NGUITools.MarkParentAsChanged(this.iniParent.gameObject);
                }
            }
            else if (base.transform.parent != FightPrepareBoard.instance.moveParent)
            {
                base.transform.parent = FightPrepareBoard.instance.moveParent;
                NGUITools.MarkParentAsChanged(FightPrepareBoard.instance.moveParent.gameObject);
            }
        }
    }
}
