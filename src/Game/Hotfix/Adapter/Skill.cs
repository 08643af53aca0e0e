/*
 * Unity components that attach to a skill through SkillBaseAssist and, in Awake, subscribe to the
 * owning skill's events (doSkillSpawned, doSkillDespawn and entries of doSkillAffectDic) to add
 * behaviour. The behaviours are placing the effect relative to the user, spawning sub-skills,
 * toggling effects by HP thresholds, one rebirth per character on pre-death, and cure, damage,
 * execute, stun, immunity and magic-defense effects scaled by an artifact. Handlers read
 * skillBase.skillInfo.user when the event fires, not in Awake. The artifact-based classes look up
 * the ally artifact for the user's union through Client.Game.GetAllyArtifact and use zero amounts
 * when it returns null.
 */
using UnityEngine;
using System.Linq;
using GameClient;
namespace Game
{
    //挂在一个技能特效上，挂在该技能实体的Trans的子物体上，将生成者的位置传给父物体的实体
    public class SkillSpawnAtUserOffset : SkillBaseAssist
    {
        /// <summary>
        /// Offset in the user's local space. It is rotated by the user's rotation, so it follows
        /// the user's facing.
        /// </summary>
        public Vector3 offset;
        //初始化时候注册事件，提供初始化名字的方法
        void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
        }
        //生成者提供的数值,赋值给父物体PlayerPt位置
        void skillBase_doSkillSpawned()
        {
            var p = skillBase.skillInfo.user.transform;
            // Example: with offset (0,0,2) and the user turned 90 degrees about Y so that it faces
            // +X, the effect lands at user.position + (2,0,0).
            transform.position = p.position + p.rotation * offset;
        }
    }
    /// <summary>
    /// Spawns SubSkill with the parent's skillInfo every time the affect at _aceptIndex fires. The
    /// lambda ignores the affected character, so there is one spawn per affect call and no dedupe.
    /// </summary>
    public class SkillSpawnSubSkill : SkillBaseAssist
    {
        [SerializeField]
        protected SkillAffectIndex _aceptIndex;
        //挂载单元，用于生成技能，挂在该技能实体下的Trans下

        public  SkillBase SubSkill;

        void Awake()
        {
            skillBase.doSkillAffectDic[_aceptIndex] += c =>
            {
                SkillBase.SpawnSkill(SubSkill, skillBase.skillInfo,true);
            };
        }
    }
    /// <summary>
    /// Declares its own Awake that registers only this handler, so the spawn uses the user's mount
    /// point for NewMP instead of the one already in skillInfo.
    /// </summary>
    public class SkillSpawnSubSkillAtNewMP : SkillSpawnSubSkill
    {
        public MountPointType NewMP;
        void Awake()
        {
            skillBase.doSkillAffectDic[_aceptIndex] += c =>
            {
                var info = skillBase.skillInfo;
                // The mount point comes from the user's mountPointsDic keyed by NewMP and is
                // written into info before SpawnSkill reads it.
                info.skillMountPoint = skillBase.skillInfo.user.characterSkill.mountPointsDic[NewMP];

                SkillBase.SpawnSkill(SubSkill, info, true);
            };
        }
    }
    /// <summary>
    /// Watches the user's HP ratio every frame against three percent thresholds and keeps one
    /// sub-skill alive per threshold while HP is below it. A sub-skill spawns when the ratio drops
    /// strictly below its threshold and despawns when it rises strictly above. Example with
    /// threshold 30 and HPMax 1000: HP 250 gives 0.25 and spawns, HP 300 gives exactly 0.30 and
    /// changes nothing, HP 310 despawns.
    /// </summary>
    public class Skill_canjingnvwang_2 : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;


        /// <summary>
        /// Index into the user's skillSlots. Only threshold 1 turns that slot's isActive on and
        /// off.
        /// </summary>
        public int skillSlot;


        public SkillArg hpLessThan_1;


        public SkillBase effectSubSkill_1;


        public SkillArg hpLessThan_2;


        public SkillBase effectSubSkill_2;


        public SkillArg hpLessThan3;


        public SkillBase effectSubSkill_3;


        /// <summary>
        /// Each flag is true exactly while the matching spawnedSubSkill field holds a live
        /// sub-skill. Update and the despawn handler keep the pair in step.
        /// </summary>
        bool isActive_1;
        bool isActive_2;
        bool isActive_3;
        /// <summary>
        /// Set in the spawned handler. Update dereferences it without a check, so it relies on
        /// doSkillSpawned having run first.
        /// </summary>
        CharacterHealth userHealth;
        SkillBase spawnedSubSkill_1;
        SkillBase spawnedSubSkill_2;
        SkillBase spawnedSubSkill_3;
        void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
            skillBase.doSkillDespawn += skillBase_doSkillDespawn;
        }

        /// <summary>
        /// Clears the slot flag and despawns every sub-skill still alive, resetting flags and
        /// references so that a later spawn starts from the below-threshold checks again.
        /// </summary>
        void skillBase_doSkillDespawn()
        {
            userHealth.characterSkill.skillSlots[skillSlot].isActive = false;
            this.isActive_1 = false;
            if (spawnedSubSkill_1 != null)
            {
                spawnedSubSkill_1.Despawn();
                spawnedSubSkill_1 = null;
            }

            this.isActive_2 = false;
            if (spawnedSubSkill_2 != null)
            {
                spawnedSubSkill_2.Despawn();
                spawnedSubSkill_2 = null;
            }

            this.isActive_3 = false;
            if (spawnedSubSkill_3 != null)
            {
                spawnedSubSkill_3.Despawn();
                spawnedSubSkill_3 = null;
            }
        }

        void skillBase_doSkillSpawned()
        {
            this.userHealth = skillBase.skillInfo.user.characterHealth;
            // The slot starts inactive, and Update turns it on only once HP crosses below
            // threshold 1.
            userHealth.characterSkill.skillSlots[skillSlot].isActive = false;
        }


        void Update()
        {
            if (this.isActive_1)
            {
                // HPMax is cast to float so the division is not integer division. The threshold
                // argument is given in percent and divided by 100.
                if (this.userHealth.HP / (float)this.userHealth.HPMax > this.hpLessThan_1.Value(skillBase) / 100f)
                {
                    this.isActive_1 = false;
                    userHealth.characterSkill.skillSlots[skillSlot].isActive = false;
                    spawnedSubSkill_1.Despawn();
                    spawnedSubSkill_1 = null;
                }
            }
            else
            {
                if (this.userHealth.HP / (float)this.userHealth.HPMax < this.hpLessThan_1.Value(skillBase) / 100f)
                {
                    this.isActive_1 = true;
                    userHealth.characterSkill.skillSlots[skillSlot].isActive = true;
                    spawnedSubSkill_1 = SkillBase.SpawnSkill(this.effectSubSkill_1, skillBase.skillInfo, true);
                }
            }

            // Thresholds 2 and 3 follow the same spawn and despawn pattern but never touch the
            // skill slot.
            if (this.isActive_2)
            {
                if (this.userHealth.HP / (float)this.userHealth.HPMax > this.hpLessThan_2.Value(skillBase) / 100f)
                {
                    this.isActive_2 = false;
                    spawnedSubSkill_2.Despawn();
                    spawnedSubSkill_2 = null;
                }
            }
            else
            {
                if (this.userHealth.HP / (float)this.userHealth.HPMax < this.hpLessThan_2.Value(skillBase) / 100f)
                {
                    this.isActive_2 = true;
                    spawnedSubSkill_2 = SkillBase.SpawnSkill(this.effectSubSkill_2, skillBase.skillInfo, true);
                }
            }

            if (this.isActive_3)
            {
                if (this.userHealth.HP / (float)this.userHealth.HPMax > this.hpLessThan3.Value(skillBase) / 100f)
                {
                    this.isActive_3 = false;
                    spawnedSubSkill_3.Despawn();
                    spawnedSubSkill_3 = null;
                }
            }
            else
            {
                if (this.userHealth.HP / (float)this.userHealth.HPMax < this.hpLessThan3.Value(skillBase) / 100f)
                {
                    this.isActive_3 = true;
                    spawnedSubSkill_3 = SkillBase.SpawnSkill(this.effectSubSkill_3, skillBase.skillInfo, true);
                }
            }
        }
    }
    /// <summary>
    /// On the user's pre-death event, revives the user once per character if the skill slot is
    /// usable, restores HP, recasts that slot and fires the onReborn affect.
    /// </summary>
    public class Skill_canjingnvwang_3 : SkillBaseAssist
    {
        CharacterCom user;


        public SkillArg Pct;


        public SkillArg value;


        /// <summary>
        /// Serves as both the slot index checked for Useable and the index passed to UseSkill.
        /// </summary>
        public int skillAnimationIndex;


        public SkillAffectIndex onReborn;


        public GameObject subEffect;


        public Skill_canjingnvwang_3()
        {
            // Default for new components. Serialized Inspector values replace it.
            this.skillAnimationIndex = 2;
        }

        void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
        }


        void skillBase_doSkillSpawned()
        {
            this.user = skillBase.skillInfo.user;
            // The handler is added to the user's doPreDeath when the skill spawns. Its bool result
            // reports whether this code revived the user.
            this.user.characterHealth.doPreDeath += this.characterHealth_doPreDeath;
        }


        bool characterHealth_doPreDeath()
        {
           // The once-only flag lives in the character's custom state, not in this component, so a
           // second instance on the same user sees it too. The false argument is the default when
           // the flag is unset.
           var alreadyReborn= user.characterState.GetCustomValue("alreadyReborn", false);
            if (alreadyReborn)
            {
                return false;
            }
            // If the slot is not usable, the method returns false without setting the flag, so a
            // later pre-death can still revive the user.
            bool useable = user.characterSkill.skillSlots[skillAnimationIndex].Useable;
            if (useable)
            {
                alreadyReborn = true;
                skillBase.skillInfo.user.characterState.SetCustomValue("alreadyReborn", alreadyReborn);

                // HP becomes HPMax times Pct percent plus the flat value. Example: HPMax 2000, Pct
                // 30 and value 100 give 600 + 100 = 700 HP.
                float percent = (float)skillBase.skillInfo.user.characterHealth.HPMax * (Pct.Value(skillBase) / 100f);

                percent += value.Value(skillBase);

                this.user.characterHealth.HP = percent;
                // The user's current skill is interrupted first so that the rebirth skill in the
                // slot can be cast right away.
                this.user.characterSkill.InteruptSkill();
                this.user.characterSkill.UseSkill(this.skillAnimationIndex, Vector3.zero, false, null, null);
                skillBase.Affect(onReborn, this.user, false);

                Pool.SpawnEffect(subEffect, user.transform.position);
                return true;
            }
            return false;
        }
    }
    //挂载buff技能上，用于恢复血量
    public class SkillArtifactCure : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;


        /// <summary>
        /// Not read by the code shown here.
        /// </summary>
        public int damageSeparate;


        public SkillArg damageBasic;


        public SkillArg damageGrowth;


        public SkillArtifactCure()
        {
            this.damageSeparate = 1;
        }

        void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex] += HandledoSkillAffect;
        }


        void HandledoSkillAffect(CharacterCom character)
        {
            DamageObjectOnce(character);
        }


        /// <summary>
        /// Heal amount is damageBasic plus the artifact's Life times damageGrowth. Example: basic
        /// 50, Life 200 and growth 0.5 give 150. Without an artifact, Cure is still called with 0.
        /// </summary>
        public virtual void DamageObjectOnce(CharacterCom character)
        {
            float damage = 0f;
            ArtifactInfo allyArtifact = Client.Game.GetAllyArtifact(skillBase.skillInfo.user.characterState.union);
            if (allyArtifact != null)
            {
                float arg = this.damageBasic.Value(this.skillBase);
                float arg2 = this.damageGrowth.Value(this.skillBase);
                damage = arg + (float)allyArtifact.Attr.Life * arg2;
            }
            // The user's health is passed as the source of the heal.
            character.characterHealth.Cure(damage, skillBase.skillInfo.user.characterHealth);
        }
    }
    public class SkillArtifactDamageMagic : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;



        public int damageSeparate;


        public SkillArg damageBasic;



        public SkillArg damageGrowth;


        public SkillArtifactDamageMagic()
        {
            this.damageSeparate = 1;
        }


        void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex] += HandledoSkillAffect;
        }


        void HandledoSkillAffect(CharacterCom character)
        {
            DamageObjectOnce(character);
        }


        /// <summary>
        /// Damage is damageBasic plus the artifact's MAttack times damageGrowth, and 0 without an
        /// artifact. The magic flag comes from skillInfo.isMagicDamage, not from this class.
        /// </summary>
        public virtual void DamageObjectOnce(CharacterCom character)
        {
            float damage = 0f;
            ArtifactInfo allyArtifact = Client.Game.GetAllyArtifact(skillBase.skillInfo.user.characterState.union);
            if (allyArtifact != null)
            {
                float arg = damageBasic.Value(skillBase);
                float arg2 =  damageGrowth.Value(skillBase);
                damage = arg + (float)allyArtifact.Attr.MAttack * arg2;
            }
            character.characterHealth.Damage(damage, skillBase.skillInfo.isMagicDamage, false, skillBase.skillInfo.user.characterHealth, false, null);
        }
    }
    public class SkillArtifactDamagePhysic : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;


        public int damageSeparate;


        public SkillArg damageBasic;


        public SkillArg damageGrowth;


        public SkillArtifactDamagePhysic()
        {
            this.damageSeparate = 1;
        }


        void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex] += HandledoSkillAffect;
        }


        void HandledoSkillAffect(CharacterCom character)
        {
            DamageObjectOnce(character);
        }


        public virtual void DamageObjectOnce(CharacterCom character)
        {
            float damage = 0f;
            ArtifactInfo allyArtifact = Client.Game.GetAllyArtifact(skillBase.skillInfo.user.characterState.union);
            if (allyArtifact != null)
            {
                float arg = this.damageBasic.Value(this.skillBase);
                float arg2 = this.damageGrowth.Value(this.skillBase);
                // Same formula as the magic variant but scaled by PAttack. The damage type still
                // comes from skillInfo.isMagicDamage.
                damage = arg + (float)allyArtifact.Attr.PAttack * arg2;
            }
            character.characterHealth.Damage(damage, skillBase.skillInfo.isMagicDamage, false, skillBase.skillInfo.user.characterHealth, false, null);
        }
    }
    public class SkillArtifactKill : SkillBaseAssist
    {
        [SerializeField]
        private  SkillAffectIndex _reciveIndex;


        public SkillArg damagePercent;


        void Awake()
        {
            skillBase.doSkillAffectDic[_reciveIndex] += DamageObjectOnce;
        }


        /// <summary>
        /// Executes the target when its HP is strictly below damagePercent of its HPMax by dealing
        /// damage equal to its current HP. Example: HPMax 1000 and percent 15 give a limit of 150,
        /// so HP 120 takes 120 damage while HP 150 is left alone. Nothing happens without an ally
        /// artifact.
        /// </summary>
        public virtual void DamageObjectOnce(CharacterCom character)
        {
            ArtifactInfo allyArtifact = Client.Game.GetAllyArtifact(skillBase.skillInfo.user.characterState.union);
            if (allyArtifact != null)
            {
                float myDamagePercent = this.damagePercent.Value(this.skillBase);
                float hpDamagePercent = (float)character.characterHealth.HPMax * myDamagePercent / 100f;
                if (character.characterHealth.HP < hpDamagePercent)
                {
                    float num = character.characterHealth.HP;
                    // Unlike the other damage calls here, the fifth argument is true.
                    character.characterHealth.Damage(num, skillBase.skillInfo.isMagicDamage, false, skillBase.skillInfo.user.characterHealth, true, null);
                }
            }
        }
    }
    //晕眩技能 和导入的不一样
    public class SkillBuffArtifactFaint : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;


        public SkillArg faintTime;

        [CheckResourceAttr("")]
        public string buffEffect;


        public bool enableLevelControl;


        public SkillBuffArtifactFaint()
        {
            this.enableLevelControl = true;
        }


        void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex] += HandleOnSkillAffect;
        }

        //这个方法挂载到技能上，因为是先激活技能才生成buff，所以不需要卸载事件
        void HandleOnSkillAffect(CharacterCom c)
        {
            // Targets with control immunity are skipped entirely, with no stun and no HUD text.
            if (c.characterBuff.BuffImmunityControl.isAffect)
            {
                c.Log("[buff]这个角色由于免疫控制，不被击晕");
                return;
            }
            //所有友方英雄
            int num = Hero.heros.Count((Hero hero) => null != hero && hero.characterHealth.isAlive);
            int num2 = 0;
            if (GameManager.ins.GameMode == GameMode.Arena || GameManager.ins.GameMode == GameMode.Conquest || GameManager.ins.GameMode == GameMode.Glory)
            {
                num2 += ArenaEnemy.arenaEnemies.Count((ArenaEnemy enemy) => null != enemy && enemy.characterHealth.isAlive);
            }
            else
            {
                num2 += Enemy.enemies.Count((Enemy enemy) => null != enemy && enemy.characterHealth.isAlive);
            }
            // The stun applies only when live enemies are at least as many as live heroes.
            // Example: 3 heroes against 3 enemies stuns, while 4 heroes against 3 enemies does
            // not.
            if (num2 >= num)
            {
                BuffFaint.Faint(c, faintTime.Value(skillBase), buffEffect);
                HUDText.SpawnDeBuff(c, "晕眩");
            }
        }
    }
    //免疫技能   
    public class SkillBuffArtifactImmunity : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;


        public bool immunityAll;

        /// <summary>
        /// Shown in the Inspector only when immunityAll is false, since immunityAll applies both
        /// kinds anyway.
        /// </summary>
        [HeavyDutyInspector.HideConditional("immunityAll",false)]
        public bool immunityMagic;


        public SkillArg time;


        public SkillArg damageBasic;


        public SkillArg damageGrowth;


        [CheckResourceAttr("")]
        public string buffEffect;


        void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex] += OnSkillAffect;
        }
        //这个方法挂载到技能上，因为是先激活技能才生成buff，所以不需要卸载事件
        void OnSkillAffect(CharacterCom character)
        {
            // Both amounts stay 0 without an ally artifact, but the buffs below are still applied
            // for the full time.
            float num = 0f;
            float num2 = 0f;
            ArtifactInfo allyArtifact = Client.Game.GetAllyArtifact(skillBase.skillInfo.user.characterState.union);
            if (allyArtifact != null)
            {
                num = damageBasic.Value(skillBase);
                // The second amount is the artifact's PAttack times damageGrowth. The first is
                // damageBasic unscaled.
                num2 = (float)allyArtifact.Attr.PAttack *  damageGrowth.Value(skillBase);
            }
            // immunityAll applies both the magic and the physical buff, immunityMagic applies only
            // the magic one, and otherwise only the physical one is applied.
            if (immunityAll)
            {
                BuffImmunityMagic.ImmunityMagic(character, time.Value(skillBase), num, num2, buffEffect);
                BuffImmunityPhysics.ImmunityPhysics(character, time.Value(skillBase), num, num2, buffEffect);
                // The HUD label depends only on damageBasic: at 100 or more it shows the
                // full-immunity text, and below that the reduction text.
                if (num >= 100f)
                {
                    HUDText.SpawnBuff(character, "完全免疫");
                }
                else
                {
                    HUDText.SpawnBuff(character, "减少伤害");
                }
            }
            else if (immunityMagic)
            {
                BuffImmunityMagic.ImmunityMagic(character, time.Value(skillBase), num, num2, buffEffect);
                if (num >= 100f)
                {
                    HUDText.SpawnBuff(character, "魔法免疫");
                }
                else
                {
                    HUDText.SpawnBuff(character, "魔法减伤");
                }
            }
            else
            {
                BuffImmunityPhysics.ImmunityPhysics(character, time.Value(skillBase), num, num2, buffEffect);
                if (num >= 100f)
                {
                    HUDText.SpawnBuff(character, "物理免疫");
                }
                else
                {
                    HUDText.SpawnBuff(character, "物理减伤");
                }
            }
        }
    }
    //魔法护甲
    public class SkillBuffArtifactMagicArmor : SkillBaseAssist
    {
        public SkillAffectIndex acceptAffectIndex;

        public SkillArg damageGrowth;

        [CheckResourceAttr("")]
        public string buffEffect;


        void Awake()
        {
            skillBase.doSkillAffectDic[acceptAffectIndex] += HandleOnSkillAffect;
        }


        /// <summary>
        /// Raises magic defense by the sum of the artifact's PArmor and MArmor times damageGrowth.
        /// Example: armors 40 and 60 with growth 0.5 give 50.
        /// </summary>
        void HandleOnSkillAffect(CharacterCom c)
        {
            float num = 0f;
            ArtifactInfo allyArtifact = Client.Game.GetAllyArtifact(skillBase.skillInfo.user.characterState.union);
            if (allyArtifact != null)
            {
                float arg = this.damageGrowth.Value(this.skillBase);
                num = ((float)allyArtifact.Attr.PArmor + (float)allyArtifact.Attr.MArmor) * arg;
                // The HUD text appears only when an artifact exists. The buff below is applied
                // either way, with 0 when there is none.
                HUDText.SpawnBuff(c, "魔法护甲提升");
            }
            // 3.40282347E+38f is float.MaxValue, passed as the buff's duration.
            BuffChangeMagicDefense.ChangeMagicDefense(c, num, 3.40282347E+38f, buffEffect);
        }
    }
}
