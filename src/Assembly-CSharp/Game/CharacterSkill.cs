/*
 * Manages a character's skill slots and the life of each cast. Hero data fills and initialises the
 * slots, and Update ticks their cooldowns during battle. UseSkill either casts at once for slots
 * without an animation, or sends the cast to the server, or starts a run toward the target that
 * Update completes on arrival. The shared skillUseInfo carries the pending cast between steps:
 * OnSkillStateEnter prepares its slot, OnUseSkill spawns it into currentSkills, and
 * OnSkillEndManual or InteruptSkill ends it.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;
using System;

namespace Game
{
    /// <summary>
    /// 技能使用信息
    /// </summary>
    public class SkillUseInfo
    {
        public int skillIndex;
        public Vector3 skillPosition;
        /// <summary>
        /// 技能取消回调
        /// </summary>
        public Action cancelSkillCallback;
        /// <summary>
        /// 这是外部dotween app直接回调回来的技能结束事件，有时候需要连续使用技能必须涉及这个回调，比如在主角技能释放结束之后，开始ai自动战斗，此外的使用方式请参考其他使用
        /// </summary>
        public Action skillOverCallback;
        public bool runToSkillPos;
    }
    /// <summary>
    /// 角色技能
    /// </summary>
    public class CharacterSkill : CharacterCom
    {

        /// <summary>
        /// 法术技能额外的使用距离(方便走动放技能）
        /// </summary>
        public static float extraSkillUseDistance = 0;
        public MountPoint[] mountPointList = new MountPoint[11];

        public List<CharacterSkillSlot> skillSlots;

        /// <summary>
        /// Maps each slot built from hero data to its position in heroInfo.Skills, because skipped
        /// entries make the two indices differ.
        /// </summary>
        private List<int> skillSourceIndices = new List<int>();
        [System.NonSerialized]
        /// <summary>
        /// 挂载点字典
        /// </summary>
        public Dictionary<MountPointType, Transform> mountPointsDic;

        [System.NonSerialized]
        /// <summary>
        /// 当前正在活动的技能
        /// </summary>
        public List<SkillBase> currentSkills;

        public SkillUseInfo skillUseInfo;

        /// <summary>
        /// 不对外开放的技能出现后事件
        /// </summary>
        public System.Action<SkillBase> OnSkillSpawned;

        /// <summary>
        /// 不对外开放的技能预处理事件
        /// </summary>
        public System.Action<SkillUseInfo, CharacterSkillSlot> OnSkillPrepare;


        public System.Action OnSkillInterupted;

        protected override void Awake()
        {
            base.Awake();
            currentSkills = new List<SkillBase>();
            mountPointsDic = new Dictionary<MountPointType, Transform>();

            foreach (var mp in mountPointList)
            {
                // Every mountPointList entry must be non-null and have a distinct type, since
                // Dictionary.Add throws on a repeated key.
                mountPointsDic.Add(mp.type, mp.point);
            }

            characterState.doSkillEnd += OnSkillEndManual;
            // On death passive skills are removed as well, unlike on a manual interrupt.
            characterHealth.doDeath += (murderer) =>
            {
                DespawnAllSkill(true);
            };
            OnSkillPrepare += (info, slot) => {
                Singleton<GameEvent>.Ins.OnSkillPrepare(this,info,slot);
            };
        }
        public override void OnApplyHeroInfo(HeroInfo heroInfo, bool applyIntensity)
        {
            // Slots are built from hero data only when none were set up beforehand. Otherwise the
            // preset slots are kept and matched to hero skills by position.
            if (skillSlots.Count == 0)
            {
                int sourceIndex = -1;
                foreach (var item in heroInfo.Skills)
                {
                    // Incremented before the checks, so it always holds the entry's index in
                    // heroInfo.Skills, skipped entries included.
                    sourceIndex++;
                    if (item.Data.IsNullSkill == false)
                    {
                        if (!item.Data.IsGameSkill)
                        {
                            continue;
                        }
                        var path = item.Data.Prefab;

                        var go = XPlugin.Update.UResources.Load<GameObject>("update/skill/" + path);

                        // A prefab that fails to load produces no slot. Example: Skills [empty, A,
                        // non-game B, C], with A and C loading, gives two slots and
                        // skillSourceIndices [1, 3].
                        if (go != null)
                        {
                            CharacterSkillSlot newSkillSlot = new CharacterSkillSlot();
                            newSkillSlot.isPassive = !item.Data.Initiative;
                            newSkillSlot.skillObjectName = item.Data.Prefab;
                            newSkillSlot.useSkillBuildInMountPoint = true;
                            skillSlots.Add(newSkillSlot);
                            skillSourceIndices.Add(sourceIndex);
                        }
                    }

                }
            }

            for (int i = 0; i < skillSlots.Count; i++)
            {
                // Preset slots have no recorded source, so slot i takes heroInfo.Skills[i].
                int source = i < skillSourceIndices.Count ? skillSourceIndices[i] : i;
                skillSlots[i].InitData(heroInfo.Skills[source], i, this);
            }

            characterAi.AI.UpdateUseableSkill();
        }
        public override void OnFinishApplyHeroInfo()
        {
            for (int i = 0; i < skillSlots.Count; i++)
            {
                skillSlots[i].Init();
            }
       

        }
        private void Start()
        {
            skillUseInfo = new SkillUseInfo() { skillIndex = -1, runToSkillPos = false };
        }
        private void Update()
        {
            // Cooldowns only count down during battle.
            if(!GameManager.ins.NotInBattle)
            {
                for (int i = 0; i < skillSlots.Count; i++)
                {
                    skillSlots[i].UpdateCD(this);
                }
            }

            if (skillUseInfo.runToSkillPos)
            {
                if (characterState.IsCurrentState(CharacterFSM.State.Run))
                {
                    // Example: with useDistance 5 and extraSkillUseDistance 0, the cast is sent as
                    // soon as the character is within 5 units of the target.
                    if (Vector3.Distance(skillUseInfo.skillPosition, transform.position) <= skillSlots[skillUseInfo.skillIndex].skillObject.useDistance + extraSkillUseDistance)
                    {
                        transform.LookAt(skillUseInfo.skillPosition);
                        skillUseInfo.runToSkillPos = false;
                        characterState.SendSkillEventToServer(skillUseInfo);
                    }
                }
                else
                {
                    // If the character leaves Run before reaching range, the pending cast is
                    // abandoned.
                    CancelSkill();
                }
            }
        }

        /// <summary>
        /// 取消技能
        /// </summary>
        public void CancelSkill()
        {
            skillUseInfo.runToSkillPos = false;

            if (skillUseInfo.cancelSkillCallback != null)
            {
                skillUseInfo.cancelSkillCallback();
                // Cleared after the call so a later cancel cannot invoke it again.
                skillUseInfo.cancelSkillCallback = null;
            }
        }


        /// <summary>
        /// 技能开启前准备
        /// </summary>
        public void OnSkillStateEnter()
        {
            // skillUseInfo.skillIndex must name a valid slot here; it is -1 after
            // OnSkillEndManual.
            CharacterSkillSlot slotPrepare = skillSlots[skillUseInfo.skillIndex];

            // Prepare starts the cooldown, shows the gather effect and builds the slot's
            // skillInfo, which SpawnSkill later requires.
            slotPrepare.Prepare(skillUseInfo);
            if(OnSkillPrepare!=null)
            {
                OnSkillPrepare(skillUseInfo,slotPrepare);
            }
        }
        /// <summary>
        /// 发射技能
        /// </summary>
        void OnUseSkill()
        {
            //技能检查
            if (GameManager.ins == null || !characterState.IsCurrentState(CharacterFSM.State.Skill))
            {
                return;
            }

            // Reached only while the state machine is in Skill, so a call that arrives after the
            // skill ended spawns nothing.
            SpawnSkill(skillUseInfo);
        }

        /// <summary>
        ///自动中断技能 
        /// </summary>
        private void OnSkillEndManual()
        {
            // Handles the doSkillEnd notification. The over callback runs first, then the index is
            // reset so no slot counts as pending, and then Skill_end is sent.
            if (skillUseInfo.skillOverCallback != null)
                skillUseInfo.skillOverCallback();

            skillUseInfo.skillIndex = -1;

            characterState.ProcessEvent(CharacterFSM.Event.Skill_end, null);
        }

        /// <summary>
        ///手动中断技能
        /// </summary>
        public void InteruptSkill()
        {
            if (characterState.IsCurrentState(CharacterFSM.State.Skill))
            {
                // The animator is switched to idle0 directly, without waiting for the skill
                // animation to finish.
                characterState.animator.Play("idle0");

                characterState.ProcessEvent(CharacterFSM.Event.Skill_end, null);
                CancelSkill();
                // Passive skills stay active on an interrupt.
                DespawnAllSkill(false);
            }
            // Raised even when no skill was in progress.
            if(OnSkillInterupted!=null)
            {
                OnSkillInterupted();
            }
        }
        /// <summary>
        /// 移除所有技能
        /// </summary>
        void DespawnAllSkill(bool includePassive)
        {
            int index = 0;
            // The index advances only past passive skills that are kept. After a Despawn it stays
            // put, so the loop ends only when each despawned skill leaves currentSkills.
            while (index < currentSkills.Count)
            {
                if (currentSkills[index].skillInfo.isPassive)
                {
                    if (includePassive)
                    {
                        currentSkills[index].Despawn();
                    }
                    else
                    {
                        index++;
                    }
                }
                else
                {
                    currentSkills[index].Despawn();
                }
            }
        }

        void SpawnSkill(SkillUseInfo useInfo)
        {

            // Out-of-range indices, including the -1 reset value, are ignored.
            if (useInfo.skillIndex < 0 || useInfo.skillIndex >= skillSlots.Count)
            {
                return;
            }
            CharacterSkillSlot slot = skillSlots[useInfo.skillIndex];

            // slot.skillInfo is set by Prepare, so a slot must be prepared before it can spawn.
            if (slot.skillInfo.user == null)
            {
                return;
            }

            SkillBase sb = slot.Spawn();
            currentSkills.Add(sb);
            if (OnSkillSpawned != null)
            {
                OnSkillSpawned(sb);
            }
        }

        /// <summary>
        /// 使用技能
        /// </summary>
        /// <param name="index"></param>
        /// <param name="skillPos"></param>
        /// <param name="runToPos">需要走到技能放置点</param>
        public bool UseSkill(int index, Vector3 skillPos, bool runToPos,System.Action cancelSkillCallback = null, System.Action skillOverCallback = null)
        {
            // A rejected cast still runs the cancel callback, so the caller can roll back its own
            // state, and then returns false.
            if (GameManager.ins.NotInBattle || characterState.IsCurrentState(CharacterFSM.State.Faint) ||
                characterState.IsCurrentState(CharacterFSM.State.Death) || characterState.IsCurrentState(CharacterFSM.State.Skill) )
            {
                if (cancelSkillCallback != null)
                {
                    cancelSkillCallback();
                }
                return false;
            }

            SkillUseInfo info = new SkillUseInfo()
            {
                skillIndex = index,
                skillPosition = skillPos,
                runToSkillPos = runToPos,
                cancelSkillCallback = cancelSkillCallback,
                skillOverCallback = skillOverCallback
            };

            // Replaces any earlier pending cast, so Update and the state handlers act on this one
            // from now on.
            skillUseInfo = info;

            // index is used without a range check, so it must name an existing slot. Slots without
            // an animation cast immediately, skipping the Skill state and the server, then run the
            // over callback and return false.
            if (skillSlots[index].animation == null)
            {
                info.runToSkillPos = false;

                skillSlots[index].Prepare(info);
                SpawnSkill(info);
                skillSlots[skillUseInfo.skillIndex].StartCD();

                HighLightCamera.StartHighLight(this);
                
                if (skillOverCallback != null)
                {
                    skillOverCallback();
                }

                return false;
            }

            if (runToPos)
            {
                // 以技能的使用距离为释放距离
                float useDistance = skillSlots[index].skillObject.useDistance + extraSkillUseDistance;

                // Example: useDistance 4 plus extra 1 gives 5. A target 7 units away starts a run,
                // while one 3 units away casts at once.
                if (Vector3.Distance(skillPos, transform.position) > useDistance)
                {
                    info.runToSkillPos = true;

                    // Any attack in progress is stopped before the run starts.
                    characterAttack.StopAttack();

                    // Update completes this cast once the character is in range.
                    characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, skillPos);
                }
                else
                {
                    info.runToSkillPos = false;

                    transform.LookAt(skillPos);
                    characterState.SendSkillEventToServer(info);
                }
            }
            else
            {
                info.runToSkillPos = false;

                transform.LookAt(skillPos);
                characterState.SendSkillEventToServer(info);
            }
          
            // true means the cast was either sent to the server or is waiting on the run.
            return true;
        }
    }//class CharacterSkill
}//namespace Game
