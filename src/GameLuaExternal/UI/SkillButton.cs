/*
 * Drives one battle skill button: each frame it reads cooldown state from a CharacterSkillSlot,
 * shows it as a fill sprite and countdown label, gates the press collider, and lights a ready
 * glow. Presses and releases go to Game.UIInterface by whoSkill, so team, artifact, leader, suite
 * and other hero skills take different paths. Leader buttons also honour SkillActionCDShow's
 * shared action cooldown, while suite buttons use lockTag as a one-shot lock that UnlockSkill
 * lifts. Update runs UpdateCD before CheckCDOverLight, so the glow sees fill and label already
 * cleared.
 */
namespace UI
{
    using GameClient;
    using System;
    using UnityEngine;
    using XLua;

    public class SkillButton : MonoBehaviour
    {
        private Game.CharacterSkillSlot _SkillSlot;
        private float mCDTime;
        public UISprite cdTag;
        public UILabel cdTimeLabel;
        /// <summary>
        /// Total cooldown copied from the slot every frame; it is not serialized, so the inspector
        /// never sets it.
        /// </summary>
        [NonSerialized]
        public float cdTime;
        public UnityEngine.BoxCollider colSkill;
        /// <summary>
        /// Set by ThisDied and cleared by SetSkillActive(true); while set, OnPress only hides the
        /// cancel UI on release.
        /// </summary>
        private bool isDied;
        public GameClient.SkillInfo info;
        public UnityEngine.GameObject goCDOverLight;
        public UnityEngine.GameObject goSkillLight;
        /// <summary>
        /// heroIndex and skillIndex identify the skill to PrepareSkill and ReleaseSkill, and
        /// heroIndex also picks which cancel UI to hide.
        /// </summary>
        public int heroIndex;
        public UnityEngine.GameObject passiveEffect;
        /// <summary>
        /// Single instance of passiveEffect, created lazily by the skillInfo setter and reused
        /// across slot changes.
        /// </summary>
        private GameObject passiveEffectInsed;
        public UISprite sprSkillIcon;
        public int skillIndex;
        public SkillType whoSkill;
        public UISprite lockTag;

        /// <summary>
        /// Shows the ready glow only when the cooldown is over, the fill is zero and the label is
        /// empty, and hides it once the skill is cooling, dead or blocked. A missing, locked or
        /// passive slot always hides it. Leaders are also blocked by the shared action cooldown.
        /// Artifacts and other buttons are hidden by a visible lockTag, and other buttons also need
        /// an existing lockTag before the glow can appear.
        /// </summary>
        private void CheckCDOverLight()
        {
            if (this.goCDOverLight != null)
            {
                if ((this.skillInfo == null) || ((this.skillInfo != null) && (!this.skillInfo.unlocked || this.skillInfo.isPassive)))
                {
                    this.goCDOverLight.SetActive(false);
                }
                else if (this.whoSkill == SkillType.Leader)
                {
                    if (this.goCDOverLight.activeSelf)
                    {
                        if (((this.mCDTime > 0f) || SkillActionCDShow.instance.isCDing) || this.isDied)
                        {
                            this.goCDOverLight.SetActive(false);
                        }
                    }
                    else if (((this.mCDTime <= 0f) && (this.cdTag.fillAmount == 0f)) && ((this.cdTimeLabel.text == string.Empty) && !SkillActionCDShow.instance.isCDing))
                    {
                        this.goCDOverLight.SetActive(true);
                    }
                }
                else if (this.whoSkill == SkillType.Artifact)
                {
                    if (this.goCDOverLight.activeSelf)
                    {
                        if (((this.mCDTime > 0f) || (this.lockTag && this.lockTag.gameObject.activeSelf)) || this.isDied)
                        {
                            this.goCDOverLight.SetActive(false);
                        }
                    }
                    else if (((this.mCDTime <= 0f) && (this.cdTag.fillAmount == 0f)) && (this.cdTimeLabel.text == string.Empty))
                    {
                        this.goCDOverLight.SetActive(true);
                    }
                }
                else if (this.goCDOverLight.activeSelf)
                {
                    if (((this.mCDTime > 0f) || (this.lockTag != null && this.lockTag.gameObject.activeSelf)) || this.isDied)
                    {
                        this.goCDOverLight.SetActive(false);
                    }
                }
                else if ((((this.mCDTime <= 0f) && (this.cdTag.fillAmount == 0f)) && ((this.cdTimeLabel.text == string.Empty) && (this.lockTag != null))) && !this.lockTag.gameObject.activeSelf)
                {
                    this.goCDOverLight.SetActive(true);
                }
            }
        }

        private void OnPress(bool isPressed)
        {
            if (this.isDied)
            {
                if (!isPressed)
                {
                    SkillCancel.instance.HideSkillCancel(this.heroIndex);
                }
            }
            else
            {
                if ((this.whoSkill == SkillType.Leader) && (this.skillInfo != null) && !this.skillInfo.unlocked)
                {
                    // A locked leader skill only explains its unlock requirement; UpdateCD keeps
                    // its collider enabled so this tip can be reached.
                    DialogRootController.instance.ShowTipDialog("进阶到" + ((HeroRatingData)this.info.UnlockRating).Name + "后解锁");
                    return;
                }
                // No slot or a passive slot never casts; releasing a passive one reports whether
                // it is currently active.
                if ((this.skillInfo == null) || this.skillInfo.isPassive)
                {
                    if (((this.skillInfo != null) && this.skillInfo.isPassive) && !isPressed)
                    {
                        if (this.skillInfo.isActive)
                        {
                            DialogRootController.instance.ShowTipDialog("被动技能，已开启");
                        }
                        else
                        {
                            DialogRootController.instance.ShowTipDialog("被动技能，未开启");
                        }
                    }
                    return;
                }
                // Press starts the action: team and artifact skills fire at once, while other
                // kinds are only prepared here and cast on release.
                if (isPressed)
                {
                    if (this.whoSkill == SkillType.Team)
                    {
                        Game.UIInterface.ReleaseGroupSkill();
                    }
                    else if (this.whoSkill == SkillType.Artifact)
                    {
                        Game.UIInterface.ReleaseArtifactSkill(this._SkillSlot);
                    }
                    else
                    {
                        Game.UIInterface.PrepareSkill(this.heroIndex, this.skillIndex);
                    }
                }
                else if (this.whoSkill != SkillType.Artifact)
                {
                    // Artifacts already fired on press, so only other kinds cast on release. On
                    // success a leader starts the shared action cooldown, and a suite skill shows
                    // lockTag, which blocks it until UnlockSkill.
                    if (Game.UIInterface.ReleaseSkill(this.heroIndex, this.skillIndex))
                    {
                        if (this.whoSkill == SkillType.Leader)
                        {
                            SkillActionCDShow.instance.ShowCD();
                        }
                        else if (this.whoSkill == SkillType.Suite1)
                        {
                            this.lockTag.gameObject.SetActive(true);
                        }
                        else if (this.whoSkill == SkillType.Suite2)
                        {
                            this.lockTag.gameObject.SetActive(true);
                        }
                    }
                    // The cancel UI is hidden whether or not the cast succeeded.
                    SkillCancel.instance.HideSkillCancel(this.heroIndex);
                }
            }
        }

        /// <summary>
        /// With false, the slot is cleared through the skillInfo setter, after which UpdateCD only
        /// blanks the cooldown display.
        /// </summary>
        public void SetSkillActive(bool active)
        {
            if (active)
            {
                this.isDied = false;
                this.sprSkillIcon.color = Color.white;
                this.colSkill.enabled = true;
            }
            else
            {
                this.sprSkillIcon.color = UIData.Gray;
                this.colSkill.enabled = false;
                this.skillInfo = null;
            }
        }

        private void Start()
        {
            this.cdTag.fillAmount = 0f;
            this.cdTimeLabel.text = string.Empty;
            if (this.lockTag != null)
            {
                if (this.lockTag.gameObject.activeSelf)
                {
                    this.lockTag.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Clearing the slot makes UpdateCD and CheckCDOverLight treat the button as empty, and
        /// isDied limits OnPress to hiding the cancel UI.
        /// </summary>
        public void ThisDied()
        {
            this.isDied = true;
            this.sprSkillIcon.color = UIData.Gray;
            this.colSkill.enabled = false;
            this.skillInfo = null;
        }

        /// <summary>
        /// Only suite buttons have a lock to lift; other kinds are unaffected.
        /// </summary>
        public void UnlockSkill()
        {
            if (this.whoSkill == SkillType.Suite1)
            {
                if (this.lockTag != null)
                {
                    this.lockTag.gameObject.SetActive(false);
                }
            }
            else if (this.whoSkill == SkillType.Suite2 && this.lockTag != null)
            {
                this.lockTag.gameObject.SetActive(false);
            }
        }

        private void Update()
        {
            this.UpdateCD();
            this.CheckCDOverLight();
        }

        /// <summary>
        /// Mirrors the slot's cooldown into the fill sprite and label, then enables or disables the
        /// collider according to the button kind.
        /// </summary>
        private void UpdateCD()
        {
            if (this.skillInfo == null)
            {
                this.cdTag.fillAmount = 0f;
                this.cdTimeLabel.text = string.Empty;
            }
            else
            {
                // Artifact slots are ticked here, and only during a running battle that is not
                // over.
                if (((this.whoSkill == SkillType.Artifact) && (this.skillInfo != null)) && (!Game.GameManager.ins.NotInBattle && !Game.GameManager.ins.gameIsOver))
                {
                    this.skillInfo.UpdateCD(null);
                }
                if (this.skillInfo.isPassive)
                {
                    this.passiveEffectInsed.SetActive(this.skillInfo.isActive);
                }
                this.mCDTime = this.skillInfo.currentCD;
                this.cdTime = this.skillInfo.CD;
                if (this.mCDTime > 0f)
                {
                    // Under a second the label shows one decimal, so 0.43 gives 0.4; otherwise it
                    // rounds up, so 2.3 shows 3.
                    if (this.mCDTime <= 1f)
                    {
                        this.cdTimeLabel.text = this.mCDTime.ToString("0.0");
                    }
                    else
                    {
                        this.cdTimeLabel.text = Mathf.CeilToInt(this.mCDTime) + string.Empty;
                    }
                    // Fill is the remaining fraction: 2.3 seconds left of a 10 second cooldown
                    // gives 0.23.
                    this.cdTag.fillAmount = this.mCDTime / this.cdTime;
                }
                else
                {
                    // Fill and label are both non-empty only on the first frame after the cooldown
                    // ends, so the clear and the skill light happen once per cooldown.
                    if (((this.mCDTime <= 0f) && (this.cdTag.fillAmount != 0f)) && (this.cdTimeLabel.text != string.Empty))
                    {
                        this.cdTag.fillAmount = 0f;
                        this.cdTimeLabel.text = string.Empty;
                        if (this.goSkillLight != null)
                        {
                            this.goSkillLight.SetActive(true);
                        }
                    }
                    // With auto use on, an artifact is pressed on every frame its cooldown is
                    // zero, which fires it through ReleaseArtifactSkill.
                    if ((this.whoSkill == SkillType.Artifact) && Game.GameManager.ins.AutoUseSkill)
                    {
                        this.OnPress(true);
                    }
                }
                if (this.whoSkill == SkillType.Leader)
                {
                    // An unlocked leader is blocked by the shared action cooldown, by death or by
                    // its own cooldown; a locked one keeps its collider on for the unlock tip.
                    if (this.skillInfo.unlocked)
                    {
                        if ((SkillActionCDShow.instance.isCDing || this.isDied) || (this.mCDTime > 0f))
                        {
                            if (this.colSkill.enabled)
                            {
                                this.colSkill.enabled = false;
                            }
                        }
                        else if ((!SkillActionCDShow.instance.isCDing && !this.isDied) && ((this.mCDTime <= 0f) && !this.colSkill.enabled))
                        {
                            this.colSkill.enabled = true;
                        }
                    }
                    else if (!this.colSkill.enabled)
                    {
                        this.colSkill.enabled = true;
                    }
                }
                else if (((this.whoSkill == SkillType.Suite1) || (this.whoSkill == SkillType.Suite2)) && (this.lockTag != null))
                {
                    // Suite buttons are also blocked while lockTag is shown; the early return only
                    // skips the re-enable check in the same frame.
                    if (((this.isDied || (this.mCDTime > 0f)) || this.lockTag.gameObject.activeSelf) && this.colSkill.enabled)
                    {
                        this.colSkill.enabled = false;
                        return;
                    }
                    if ((!this.isDied && (this.mCDTime <= 0f)) && (!this.lockTag.gameObject.activeSelf && !this.colSkill.enabled))
                    {
                        this.colSkill.enabled = true;
                    }
                }
                else if ((this.isDied || (this.mCDTime > 0f)) && this.colSkill.enabled)
                {
                    // Any other button is blocked only by death or a running cooldown.
                    this.colSkill.enabled = false;
                }
                else if (!this.isDied && ((this.mCDTime <= 0f) && !this.colSkill.enabled))
                {
                    this.colSkill.enabled = true;
                }
            }
        }

        /// <summary>
        /// Assigning a slot always re-enables the collider. A passive slot gets the effect object,
        /// created once and parented to the button; a non-passive or null slot hides an existing
        /// one.
        /// </summary>
        public Game.CharacterSkillSlot skillInfo
        {
            set
            {
                this.colSkill.enabled = true;
                this._SkillSlot = value;
                if ((this._SkillSlot != null) && this._SkillSlot.isPassive)
                {
                    if (this.passiveEffectInsed == null)
                    {
                        this.passiveEffectInsed = GameObject.Instantiate<GameObject>(this.passiveEffect);
                        // Setting parent keeps the world transform, so local position and scale
                        // are reset afterwards to sit on the button at the prefab's scale.
                        this.passiveEffectInsed.transform.parent = base.transform;
                        this.passiveEffectInsed.transform.localPosition = Vector3.zero;
                        this.passiveEffectInsed.transform.localScale = this.passiveEffect.transform.localScale;
                        // Starts hidden; UpdateCD shows it while the passive slot is active.
                        this.passiveEffectInsed.SetActive(false);
                    }
                }
                else if (this.passiveEffectInsed != null)
                {
                    this.passiveEffectInsed.SetActive(false);
                }
            }
            get
            {
                return this._SkillSlot;
            }
        }
    }
}
