/*
 * Holds a character's hit points and defensive stats and runs its damage, healing, lifesteal and
 * death sequence. OnApplyHeroInfo seeds HP and the stats from hero data. Damage applies critical
 * hits and immunity buffs; CauseDamage then lowers HP, runs the hook delegates and GameEvent, and
 * grants the attacker lifesteal. At zero HP, unless doPreDeath cancels it, CauseDamage marks the
 * character dead and drives the state machine to Death. When the death animation ends,
 * OnDeathEndManual disables the navigation agent and may start Update's sinking drop. HP changes
 * go through the HP setter, which clamps to 0..HPMax and keeps hpString in step, while SetHPSafe
 * writes both directly.
 */
using UnityEngine;
using System;
using GameClient;
using System.Collections.Generic;
using XPlugin.Security.AntiCheatValue;
using XPlugin.Update;
using LTHUtility;

namespace Game
{
    /// <summary>
    /// 角色健康，包括生命值，存活状态，死亡，log等
    /// </summary>
    public class CharacterHealth : CharacterCom
    {
        public CapsuleCollider enemySelectedTrigger;

        /// <summary>
        /// 选择碰撞是否和角色大小同步
        /// </summary>
        [SerializeField]
        bool selectTrigerSizeFromCollider = true;

        /// <summary>
        /// Extra reach added to the query radius in CharacterManager.OverlapSphere.
        /// </summary>
        [Range(0, 100)]
        public float skinRadius = 0f;

        public DisplayHUD hud;

        /// <summary>
        /// Resource path of the effect spawned at death; when empty, no effect is spawned.
        /// </summary>
        [SerializeField, CheckResourceAttr]
        string _deathEffect;

        [SerializeField, Range(0, 100000)]
        private float _hp = 5000;

        /// <summary>
        /// Text copy of the last HP written through the setter or SetHPSafe, compared by the setter
        /// on every write.
        /// </summary>
        string hpString = string.Empty;

        /// <summary>
        /// Runtime stats filled by OnApplyHeroInfo; each origin field keeps the value first applied
        /// while the live one may change.
        /// </summary>
        [NonSerialized]
        public cfloat HPMax;
        [NonSerialized]
        public cfloat originHPMax;
        [NonSerialized]
        public cfloat HPRecover;
        [NonSerialized]
        public cfloat originHPRecover;
        [NonSerialized]
        public cfloat MagicArmor;
        [NonSerialized]
        public cfloat originMagicArmor;
        [NonSerialized]
        public cfloat PhysicsArmor;
        [NonSerialized]
        public cfloat originPhysicsArmor;
        [NonSerialized]
        public cfloat originDodge;
        [NonSerialized]
        public cfloat dodge;
        [NonSerialized]
        public cfloat magicVampire;
        [NonSerialized]
        public cfloat originMagicVampire;
        [NonSerialized]
        public cfloat physicsVampire;
        [NonSerialized]
        public cfloat originPhysicsVampire;

        /// <summary>
        /// When true, the body sinks and is destroyed after the death animation instead of staying
        /// in place.
        /// </summary>
        [NonSerialized]
        public bool dropAfterDeath = false;

        [NonSerialized]
        public bool isAlive = true;

        public delegate void OnDeath(CharacterCom murderer);
        public OnDeath doDeath = null;


        /// <summary>
        /// Hook that may rewrite the damage before it is applied; with several handlers, only the
        /// last handler's return value is used.
        /// </summary>
        public delegate float OnBeforeHurt(CharacterCom suffer, float damage, CharacterCom murderer, bool isMagic, bool critical, Dictionary<string, System.Object> args = null);
        public OnBeforeHurt doBeforeHurt = null;


        public delegate void OnHurt(CharacterCom suffer, float damage, CharacterCom murderer, bool isMagic, bool critical, Dictionary<string, System.Object> args = null);
        public OnHurt doHurt = null;

        public delegate void OnCure(float cure, CharacterCom curer);
        public OnCure doCure = null;

        public delegate bool OnPreDeath();
        public OnPreDeath doPreDeath = null;

        private bool startDrop = false;

        public float HP
        {
            get { return _hp; }
            set
            {
                // If hpString no longer matches the stored HP, the incoming value is discarded and
                // replaced with the recorded value minus 100, and an error is logged; e.g. a
                // recorded 800 gives 700.
                if (hpString != HP.ToString())
                {
                    value = float.Parse(hpString);
                    value -= 100;

                    gameObject.LogError("生命值被修改!记录为" + hpString + " 而数值为:" + _hp + "调整为:" + value);
                }

                // Clamping keeps HP within 0..HPMax, so healing cannot overfill and damage cannot
                // push it negative.
                value = Mathf.Clamp(value, 0, HPMax);
                hpString = value + string.Empty;
                _hp = value;
            }
        }

        public void SetHPSafe(float value)
        {
            // Skips both the check and the clamp, which OnApplyHeroInfo relies on because HPMax is
            // not yet set when HP is first written.
            _hp = value;
            hpString = value.ToString();
        }

        protected override void Awake()
        {
            base.Awake();
            hud.SetCharacterHealth(this);
            this.characterState.doDeathEnd += OnDeathEndManual;
        }

        public override void OnApplyHeroInfo(HeroInfo heroInfo, bool applyIntensity)
        {
            // Example: Life 1000 with applyIntensity and a map life factor of 1.2 gives HP 1200,
            // and HPMax is then copied from that HP.
            SetHPSafe(heroInfo.TotalAttr.Life * (applyIntensity ? Client.Game.MapInfo.AttrFactor.Life : 1f));
            originHPMax = HPMax = (cfloat)this.characterHealth.HP;
            originHPRecover = HPRecover = heroInfo.TotalAttr.LifeHealing;
            originPhysicsArmor = PhysicsArmor = (cfloat)(heroInfo.TotalAttr.PArmor * (applyIntensity ? Client.Game.MapInfo.AttrFactor.PArmor : 1f));
            originMagicArmor = MagicArmor = (cfloat)(heroInfo.TotalAttr.MArmor * (applyIntensity ? Client.Game.MapInfo.AttrFactor.MArmor : 1f));
            originDodge = dodge = heroInfo.TotalBuff.Dodge;
            originMagicVampire = magicVampire = heroInfo.TotalBuff.MVampirism;
            originPhysicsVampire = physicsVampire = heroInfo.TotalBuff.PVampirism;
        }

        void Update()
        {
            Drop();
        }

        void OnDisable()
        {
            hud.HideHud();
        }

        void Drop()
        {
            if (startDrop)
            {
                // Sinks one unit per second and destroys the object once it is five units below
                // LandLine.
                transform.Translate(Vector3.down * Time.deltaTime);
                if (transform.position.y < LandLine.ins.position.y - 5)
                {
                    Destroy(this.gameObject);
                }
            }
        }

        /// <summary>
        /// 伤害
        /// </summary>
        /// <param name="power">数值.</param>
        public void Damage(float power, bool isMagicDamage, bool isIgnoreArmor, CharacterCom murderer, bool direct = false, Dictionary<string, System.Object> customArgs = null)
        {
            // Dead characters take no damage and raise no events.
            if (!isAlive)
                return;

            float damage = 0f;
            bool critical = false;
            if (!direct)
            {
                //如果免疫magic
                if (isMagicDamage)
                {
                    // A value of 100 means full immunity: only the HUD marker shows, damage stays
                    // 0 and nothing further happens.
                    if (characterBuff.buffImmunityMagic.value == 100)
                    {
                        hud.ShowMImmunity();
                    }
                    else
                    {
                        damage = power;

                        //计算暴击
                        if (GameFormula.CalcCriticalRate(murderer, this, true))
                        {
                            damage *= 1.5f;
                            critical = true;
                        }
                        // Example: power 200, a critical hit makes 300, 20 immunity leaves 240 and
                        // reduceDamage 10 leaves 230.
                        damage *= (100f - characterBuff.buffImmunityMagic.value) / 100;
                        damage -= characterBuff.buffImmunityMagic.reduceDamage;
                    }
                }
                //physics damage
                else
                {
                    if (characterBuff.buffImmunityPhysics.value == 100)
                    {
                        hud.ShowPImmunity();
                    }
                    else
                    {
                        damage = power;

                        //计算暴击
                        if (GameFormula.CalcCriticalRate(murderer, this, false))
                        {
                            damage *= 1.5f;
                            critical = true;
                        }

                        damage *= (100.0f - characterBuff.buffImmunityPhysics.value) / 100;
                        damage -= characterBuff.buffImmunityPhysics.reduceDamage;
                    }
                }
            }
            //不计算
            else
            {
                // Direct damage skips immunity, critical hits and damage reduction.
                damage = power;
            }

            if (damage > 0)
            {
                // Positive damage is at least 1, e.g. 0.4 becomes 1; zero or negative damage is
                // dropped with no HUD, events or death check.
                damage = Mathf.Clamp(damage, 1, float.PositiveInfinity);
                CauseDamage(damage, critical, isMagicDamage, murderer, direct, customArgs);
            }
        }

        /// <summary>
        /// 恢复生命值的效果
        /// </summary>
        public void CauseRecover()
        {
            if (isAlive)
            {
                // The HUD shows the full HPRecover even when the setter clamps the gain at HPMax.
                HP += HPRecover;
                hud.AddHP(HPRecover);
            }
        }

        public void CauseDamage(float damage, bool critical, bool isMagic, CharacterCom murderer, bool direct, Dictionary<string, System.Object> customArgs)
        {
            if (doBeforeHurt != null)
            {
                damage = doBeforeHurt(this, damage, murderer, isMagic, critical, customArgs);
            }
            // The HUD shows the damage after doBeforeHurt, not the amount the clamp finally
            // removes from HP.
            hud.LessHP(damage, critical);

            HP -= damage;

            if (doHurt != null)
            {
                doHurt(this, damage, murderer, isMagic, critical, customArgs);
            }

            Singleton<GameEvent>.Ins.onCharacterHurt.Invoke(murderer, this, damage, critical, isMagic, direct, customArgs);

            // Only non-direct hits give the attacker lifesteal, based on the damage before HP was
            // clamped.
            if (!direct)
                murderer.characterHealth.Vampirism(damage, isMagic, this);

            if (HP <= 0)
            {
                bool cancelDeath = false;
                if (doPreDeath != null)
                {
                    // A true result leaves isAlive true at 0 HP, with no state change, effect or
                    // doDeath.
                    cancelDeath = doPreDeath();
                }
                if (!cancelDeath)
                {
                    isAlive = false;
                    // isAlive is cleared before the Death event, so later Damage and Vampirism
                    // calls are ignored.
                    characterState.ProcessEvent(CharacterFSM.Event.Death);

                    if (!string.IsNullOrEmpty(_deathEffect))
                    {
                        var res = UResources.Load<GameObject>(_deathEffect);
                        Pool.SpawnEffect(res, transform.position);
                    }

                    if (doDeath != null)
                    {
                        doDeath(murderer);
                    }
                }
            }
        }

        /// <summary>
        /// 互相治疗
        /// </summary>
        public void Cure(float power, CharacterCom curer)
        {
            if (c.characterBuff.BuffImmunityCure.isAffect)
            {
                c.Log("[buff]这个角色由于免疫治疗，不被治疗");
                return;
            }

            if (!isAlive)
                return;

            // Heals are capped at missing HP: HPMax 1000, HP 900 and power 250 heal 100; at full
            // HP nothing happens and doCure is not raised.
            power = Mathf.Clamp(power, 0, HPMax - HP);
            if (power <= 0)
                return;

            CauseCure(power, curer);

            if (doCure != null)
                doCure(power, curer);
        }

        public void CauseCure(float power, CharacterCom curer)
        {
            HP += power;
            hud.AddHP(power);
        }

        public void Vampirism(float power, bool isMagicVampirism, CharacterCom sufferer)
        {
            if (isAlive)
            {
                if (HP < HPMax)
                {
                    // Runs only below full HP; the amount comes from GameFormula.CalcVampirism.
                    var c = GameFormula.CalcVampirism(this, sufferer, isMagicVampirism, power);
                    CauseVampirism(c, isMagicVampirism, sufferer);
                }
            }
        }

        public void CauseVampirism(float power, bool isMagicVampirism, CharacterCom sufferer)
        {
            // The gain is still clamped by the setter; amounts under 1 are applied but not shown
            // on the HUD.
            HP += power;
            //自己吸的血多于1会显示出来
            if (power >= 1)
                hud.AddHP(power);
        }


        /// <summary>
        /// Runs through characterState.doDeathEnd, hooked in Awake, after the death animation; the
        /// agent is disabled in every case, and the drop starts only when dropAfterDeath is set.
        /// </summary>
        public void OnDeathEndManual()
        {
            //死亡播放死亡动画后,关闭代理
            characterControl.DisableAgent();

            if (dropAfterDeath)
            {
                startDrop = true;
            }
        }

    }
}
