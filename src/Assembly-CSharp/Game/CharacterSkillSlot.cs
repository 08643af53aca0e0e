/*
 * Holds one skill slot's configuration and runtime state. Hero data sets its cooldown, damage type
 * and effect parameters. Init loads the skill object and spawns passive skills right away, while
 * for active skills Prepare starts the cooldown and builds the SkillInfo that Spawn then uses.
 * InitData must run before Init and Prepare, because it sets Owner, which both rely on.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
namespace Game
{
    /// <summary>
    /// 角色的技能栏控制
    /// </summary>
    [System.Serializable]
    public class CharacterSkillSlot
    {
        [RenameAttr("是否被动技能")]
        public bool isPassive;

        [RenameAttr("动画")]
        public AnimationClip animation;

        /// <summary>
        /// 是否使用技能内置挂载点
        /// 如果是，则忽略mountPointType 设置，将技能挂载在技能内置挂载点
        /// </summary>
        [RenameAttr("使用技能内置挂载点")]
        public bool useSkillBuildInMountPoint = true;

        [RenameAttr("重载技能挂载点")]
        public MountPointType mountPointType;

        [CheckResourceAttr("update/skill/")]
        public string skillObjectName;

        [NonSerialized]
        public SkillBase skillObject;

        [NonSerialized]
        public bool isActive = false;

        [NonSerialized]
        public bool unlocked = true;

        [RenameAttr("触发时间")]
        public float TriggerTime = 1;

        [NonSerialized]
        public float?[] args;

        [NonSerialized]
        public GameObject gatherEffect;

        [NonSerialized]
        /// <summary>
        /// 读秒计时器
        /// </summary>
        public float CD;

        [NonSerialized]
        public float originCD;

        [NonSerialized]
        /// <summary>
        /// 当前冷却时间
        /// </summary>
        public float currentCD;
        /// <summary>
        /// 是否可以使用
        /// </summary>
        public bool Useable
        {
            get
            {
                // currentCD can drop below zero while ticking, and that still counts as ready.
                return unlocked && currentCD <= 0;
            }
        }

        [NonSerialized]
        public bool controlByPlayer;

        [NonSerialized]
        public bool isMagicDamage =true;

        [NonSerialized]
        public float magicEarning = 0;

        [NonSerialized]
        public float physicsEarning = 0;

        [NonSerialized]
        public int index;

        [NonSerialized]
        public CharacterSkill Owner;



        /// <summary>
        /// 客户端技能数据
        /// </summary>
        public GameClient.SkillInfo clientInfo;
        
        public SkillInfo skillInfo;

        public void StartCD()
        {
            this.currentCD = CD;
        }

        public virtual void UpdateCD(CharacterCom character = null)
        {
            // Locked and passive slots never count down.
            if (unlocked && !isPassive)
            {
                if (currentCD > 0)
                {
                    if (character != null)
                    {
                        // The buff value scales the countdown rate: with 1.5 and a 0.02 s frame,
                        // the cooldown drops by 0.03.
                        currentCD -= Time.deltaTime * character.characterBuff.buffSpeedUpCd.finalValue;
                    }
                    else
                    {
                        currentCD -= Time.deltaTime;
                    }
                }
            }
        }

        public virtual void Init()
        {
            // Locked slots load nothing, so their skillObject stays null.
            if (!unlocked)
            {
                return;
            }

            skillObject = CharacterManager.GetPreloadSkill(skillObjectName);
            InitGatherEffect();

            if (skillObject.needPreload)
            {
                // Spawning and despawning once through the pool creates an instance before the
                // skill's first real use.
                Pool.DespawnSkill(Pool.SpawnSkill(skillObject.gameObject));
            }
            if (isPassive)
            {
                // Passive skills spawn immediately at the built-in mount point with zero position
                // and identity rotation, and join the owner's currentSkills.
                SkillInfo info = new SkillInfo(this, Vector3.zero, Quaternion.identity, Owner,
                    null, Owner.mountPointsDic[skillObject.mpType], isPassive, Owner.characterAttack.DirectDamage);
                Owner.currentSkills.Add(SkillBase.SpawnSkill(skillObject, info, true));
            }
        }

        public virtual void InitGatherEffect()
        {
            if (!unlocked)
            {
                return;
            }

            if (skillObject.gatherEffect != null)
            {
                gatherEffect = Object.Instantiate<GameObject>(skillObject.gatherEffect);
                // Created inactive under its mount point with a reset local transform; Prepare
                // switches it on.
                gatherEffect.SetActive(false);
                gatherEffect.transform.parent = Owner.characterSkill.mountPointsDic[skillObject.gatherMPType];
                gatherEffect.transform.localPosition = Vector3.zero;
                gatherEffect.transform.localRotation = Quaternion.identity;
                gatherEffect.transform.localScale = Vector3.one;
            }
        }

        public virtual void InitData(GameClient.SkillInfo skillInfo, int index, CharacterCom owner)
        {
            this.index = index;
            this.clientInfo = skillInfo;

            if (owner != null)
            {
                // With a null owner, Owner keeps any earlier value.
                this.Owner = owner.characterSkill;
            }
            // For an empty skill, the unlocked flag and cooldown keep their previous values.
            if (!skillInfo.Data.IsNullSkill)
            {
                unlocked = skillInfo.Unlocked;
                // Example: CDTime 10 with SkillCdReduce 0.8 gives a CD of 8, so an unlocked active
                // skill starts the battle with 4 s left.
                originCD = CD = skillInfo.CDTime * GameManager.ins.gameModeBase.SkillCdReduce;
                if (unlocked && !isPassive)
                {
                    //开局技能半CD
                    currentCD = CD /2;
                }

                // args gets one nullable entry per effect parameter reported by the skill data,
                // copied in order.
                args = new float?[skillInfo.GetEffectParamCount()];
                for (int i = 0; i < args.Length; i++)
                {
                    args[i] = skillInfo.GetEffectParam(i);
                }

                magicEarning = (float)skillInfo.Data.MEarnings;
                physicsEarning = (float)skillInfo.Data.PEarnings;
				if (physicsEarning != 0 && magicEarning != 0)
				{
					Debug.LogError("技能:" + skillInfo.Data.Name + " 物理和魔法收益均不为0,！！！！！！请检查数值");
				}
                // Any skill with zero physical earnings counts as magic, including one where both
                // earnings are zero.
                if (physicsEarning == 0)
                    isMagicDamage = true;
                else
                    isMagicDamage = false;


                // Once set, controlByPlayer stays true on later calls.
                controlByPlayer = controlByPlayer || skillInfo.IsMainSkill;

                // Passive skills become active as soon as they are unlocked.
                if (unlocked && isPassive)
                {
                    //初始化被动技能的生效状态，射击被动技能是自动发射的
                    isActive = true;
                }
            }
        }
        /// <summary>
        /// 技能预备，在玩家表现发射手势的时候开启伴随粒子特效
        /// </summary>
        public virtual void Prepare(SkillUseInfo useInfo)
        {
            if (gatherEffect != null)
            {
                gatherEffect.SetActive(true);
            }

            //新的CD生成
            StartCD();

            if (controlByPlayer && !isPassive)
            {
                HighLightCamera.StartHighLight(Owner);
            }
            Transform mpTransform = null;
            // The built-in mount point comes from the skill object; otherwise the slot's own
            // mountPointType is used. Either key must exist in Owner.mountPointsDic.
            if (useSkillBuildInMountPoint)
            {
                mpTransform = Owner.mountPointsDic[skillObject.mpType];
            }
            else
            {
                mpTransform = Owner.mountPointsDic[mountPointType];
            }

            // Rebuilt on every Prepare, and Spawn uses the most recent one.
            skillInfo = new SkillInfo(this, useInfo.skillPosition, Quaternion.identity, Owner, null, mpTransform, isPassive,Owner.characterAttack.DirectDamage);

            skillObject.CallPreWarm(skillInfo);

            // Audio plays only when the skill requests it, has a clip, and its user carries an
            // AudioSource.
            if (skillObject.PlayAudioOnPrepare && skillObject.skillAudio
                    && skillInfo.user && skillInfo.user.GetComponent<AudioSource>())
            {
                skillInfo.user.GetComponent<AudioSource>().PlayOneShot(skillObject.skillAudio);
            }
        }

        public virtual SkillBase Spawn()
        {
            // Prepare must have run first, since the spawn uses its skillInfo.
            return SkillBase.SpawnSkill(skillObject, skillInfo, true);
        }
    }
}
