/*
 * Drives a character's basic attacks: it picks an enemy, moves the state machine between chasing
 * and attacking, and paces a looping combo of attack slots. Update runs every frame; in Idle it
 * searches for a target, and in Attack it times hits, retargets and checks range. Pacing has two
 * modes set by InitAttackRate: a cooldown timer when the rate is at or below baseAttackRate, or
 * attacks chained from OnAttackEndManual with a faster animator when above it. Each attack plays
 * animator state "attack"+nowAttackCounter and has the matching CharacterAttackSlot build its
 * SkillInfo; OnAttack spawns it and advances the combo.
 */
using System;
using System.Collections.Generic;
using XPlugin.Security.AntiCheatValue;
using GameClient;
using UnityEngine;
using XLua;

namespace Game
{
    public class CharacterAttack : CharacterCom
    {
        [Tooltip(" 基础攻击速率,测量填写(1秒钟内攻击x次)")]
        public float baseAttackRate = 1f;
        public List<CharacterAttackSlot> AttackSlots;
        /// <summary>
        /// When the target leaves range, true makes the character run after it; false drops it and
        /// raises Enemy_miss.
        /// </summary>
        [NonSerialized]public bool lockTarget = false;
        /// <summary>
        /// When true, Update skips its range check, so leaving range is decided only in
        /// OnAttackEndManual.
        /// </summary>
        [NonSerialized]public bool alwaysFinishAttack = false;
        [NonSerialized]public float attackRadius = 2f;
        [NonSerialized]public float alertRadius = 10f;
        /// <summary>
        /// alertRadius as captured in Start; CheckExtraAlert restores alertRadius to this value
        /// when a hurt alert expires.
        /// </summary>
        private float _originAlertRadius;
        public CharacterUnion enemyUnion;
        public CharacterUnion allyUnion;
        public LayerMask attackLayer;
        public LayerMask allyLayer;
        [NonSerialized]private float _animationSpeed = 1;
        [NonSerialized]
        public cfloat attackSpeed;
        [NonSerialized]
        public cfloat originAttackSpeed;
        /// <summary>
        /// Seconds between attacks in cooldown mode, or -1 when the rate exceeds baseAttackRate and
        /// attacks are chained from attack end instead.
        /// </summary>
        private float _attackCD = 0f;
        private float _attackCDTimer = 0f;
        /// <summary>
        /// Ratio of the current rate to originAttackSpeed; it speeds up the cooldown timer so
        /// ChangeAttackSpeed need not recompute _attackCD.
        /// </summary>
        private float _attackSpeedMul = 1f;
        [NonSerialized]
        public cfloat physicsPower;
        [NonSerialized]
        public cfloat magicPower;
        [NonSerialized]
        public cfloat originPhysicsPower;
        [NonSerialized]
        public cfloat originMagicPower;
        [NonSerialized]
        public cfloat physicsEarning;
        [NonSerialized]
        public cfloat magicEarning;
        [NonSerialized]
        public bool isMagicDamage;

        [NonSerialized] public cfloat magicCritical;
        [NonSerialized] public cfloat originMagicCritical;
        [NonSerialized] public cfloat physicsCritical;
        [NonSerialized] public cfloat originPhysicsCritical;

        [NonSerialized] public CharacterCom attackTarget;
        [NonSerialized]
        public CharacterCom ForceAttackTarget;
        [NonSerialized]
        public int nowAttackCounter = 0;
        [NonSerialized]
        public bool AutoFindTarget = true;

        /// <summary>
        /// Temporary alertRadius used for extraAlertTime seconds after ExtraHurtAlert.
        /// </summary>
        private float extraHurtAlertRadius = 35f;
        private float extraAlertTimer = 0;
        private float extraAlertTime = 0.2f;
        private bool extraAlert = false;

        public Action<CharacterCom> doFindTarget;

        /// <summary>
        /// Reused result buffer that CharacterManager.OverlapSphere fills by ref, grouped by union;
        /// created in Start.
        /// </summary>
        private Dictionary<CharacterUnion, List<CharacterCom>> enemyInRadius;


        //是否无视guard效果，持续造成满伤
        [NonSerialized]
        public bool DirectDamage = false;
        [NonSerialized]
        public float DirectDamagePercentage = 0.5f;
        
        public Hatred Hatred;
        
        protected override void Awake()
        {
            base.Awake();
            // Attack-end notifications from the state component go to OnAttackEndManual, which
            // restarts chained attacks and handles a target that left range.
            characterState.doAttackEnd += OnAttackEndManual;
        }

        public override void OnApplyHeroInfo(HeroInfo heroInfo, bool applyIntensity)
        {
            // Both the current and origin fields get the same value; the map's attribute factors
            // are applied only when applyIntensity is set.
            this.originMagicPower =  this.magicPower = (float)heroInfo.TotalAttr.MAttack * (applyIntensity ? GameClient.Client.Game.MapInfo.AttrFactor.MAttack : 1f);
            this.originPhysicsPower = this.physicsPower = (float)heroInfo.TotalAttr.PAttack * (applyIntensity ? GameClient.Client.Game.MapInfo.AttrFactor.PAttack : 1f);
            this.InitAttackRate((float)heroInfo.TotalAttr.AttackRate);
            this.attackRadius = (float)heroInfo.Data.AttackRange;
            // Keeps the alert range beyond the attack range, e.g. an attack range of 12 with the
            // default alertRadius 10 gives 14.
            if (this.alertRadius < this.attackRadius)
            {
                this.alertRadius = this.attackRadius + 2f;
            }
            float earning = (float) (this.magicEarning =  heroInfo.Data.MEarnings);
            float earning2 = (float)(this.physicsEarning = heroInfo.Data.PEarnings);
            this.originMagicCritical = this.magicCritical = heroInfo.TotalBuff.MCritical;
            this.originPhysicsCritical = this.physicsCritical = heroInfo.TotalBuff.PCritical;
            // Both earnings non-zero is only logged; the code still continues.
            if (earning != 0 && earning2 != 0)
            {
                gameObject.LogError("攻击 物理和魔法收益均不为0,！！！！！！请检查数值");
            }

            // Damage type follows the physics earning alone, so a hero with both earnings zero
            // also counts as magic.
            if (earning2 == 0)
            {
                isMagicDamage = true;
            }
            else
            {
                isMagicDamage = false;
            }

        }

        public override void OnFinishApplyHeroInfo()
        {
            base.OnFinishApplyHeroInfo();
            // Slots copy damage type and earnings from this component, so this must run after
            // OnApplyHeroInfo has set them.
            for (int i = 0; i < AttackSlots.Count; i++)
            {
                AttackSlots[i].InitAttackSlot(this);
            }
        }

        void Start()
        {
            _originAlertRadius = alertRadius;
            enemyInRadius = new Dictionary<CharacterUnion, List<CharacterCom>>();
            
            this.Hatred = new Hatred(this);
        }



        void Update()
        {
            CheckExtraAlert();
            // A dead target is dropped in any state, before the state checks below.
            if (attackTarget != null && !attackTarget.characterHealth.isAlive)
            {
                characterState.ProcessEvent(CharacterFSM.Event.Enemy_miss);
                StopAttack();
            }
            if ((AutoFindTarget && characterState.IsCurrentState(CharacterFSM.State.Idle)))
            {
                CharacterCom target = null;
                // A living forced target bypasses both the radius search and hatred.
                if (ForceAttackTarget != null && ForceAttackTarget.characterHealth.isAlive)
                {
                    target = ForceAttackTarget;
                }
                else
                {
                    CharacterManager.OverlapSphere(transform.position, alertRadius, enemyUnion, ref enemyInRadius);
                    float maxDistance = float.PositiveInfinity;
                    foreach (var values in enemyInRadius.Values)
                    {
                        foreach (var d in values)
                        {
                            if (!d.gameObject.activeSelf)
                            {
                                continue;
                            }
                            float distance = Vector3.Distance(transform.position, d.transform.position);
                            // Meeting the current target picks it even if a closer entry came
                            // earlier in the same list and ends that list; a later union's list
                            // can still replace it with a closer character.
                            if (attackTarget != null && d.transform == attackTarget.transform)
                            {
                                target = d;
                                maxDistance = distance;
                                break;
                            }
                            if (distance < maxDistance)
                            {
                                target = d;
                                maxDistance = distance;
                            }
                        }
                    }                    
                    // Nothing active in range: stay idle and search again next frame.
                    if (target == null)
                    {
                        return;
                    }
                    // Hatred overrides the distance choice only when something was in range.
                    var maxCharacter = Hatred.GetMaxHatredCharacter();
                    if (maxCharacter != null)
                    {
                        target = maxCharacter;
                    }
                }
                
                AttackTarget(target);
                
                // Reach includes the target's skinRadius, e.g. attackRadius 2 and skinRadius 0.5
                // start an attack at 2.5 or less; otherwise the character runs toward the target.
                if (Vector3.Distance(transform.position, target.transform.position) <=
                    attackRadius + target.characterHealth.skinRadius)
                {
                    characterState.ProcessEvent(CharacterFSM.Event.Find_enemy);
                }
                else
                {
                    characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, target.transform.position);
                }
                doFindTarget?.Invoke(target);
            }
            else if (characterState.IsCurrentState(CharacterFSM.State.Attack))
            {
                if (attackTarget == null)
                {
                    characterState.ProcessEvent(CharacterFSM.Event.Enemy_miss);
                    return;
                }
                // Cooldown mode only; InitAttackRate fills the timer, so the first attack after it
                // fires at once, and OnAttackStartRPC resets it to 0. With _attackCD -1 this never
                // fires and the timer just grows.
                if (_attackCD > 0f && _attackCDTimer >= _attackCD)
                {
                    OnAttackStart();
                }
                else
                {
                    // Scaled by _attackSpeedMul, e.g. _attackCD 2 s with multiplier 1.5 reaches
                    // the cooldown after about 1.33 s.
                    _attackCDTimer += Time.deltaTime * _attackSpeedMul;
                }                
                // Retargets every frame while attacking: a living forced target first, else the
                // top-hatred character, else the current target stays.
                if (ForceAttackTarget != null&& ForceAttackTarget.characterHealth.isAlive)
                {
                    AttackTarget(ForceAttackTarget);
                }
                else
                {
                    var maxCharacter = Hatred.GetMaxHatredCharacter();
                    if (maxCharacter != null)
                    {
                        AttackTarget(maxCharacter);
                    } 
                }
                
                // attackTarget is non-null here because the null case returned above and
                // AttackTarget ignores null.
                SmoothLookAt(attackTarget.transform);
                if (!alwaysFinishAttack &&
                    Vector3.Distance(transform.position, attackTarget.transform.position) >
                    attackRadius + attackTarget.characterHealth.skinRadius)
                {
                    if (lockTarget)
                    {
                        characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, attackTarget.transform.position);
                    }
                    else
                    {
                        StopAttack();
                        characterState.ProcessEvent(CharacterFSM.Event.Enemy_miss);
                    }
                }
            }
        }

        /// <summary>
        /// A null target is logged and the previous target is kept.
        /// </summary>
        public void AttackTarget(CharacterCom target)
        {
            if (target == null)
            {
                Debug.LogError("target is null");
                return;
            }
            attackTarget = target;
        }

        public void StopAttack()
        {
            attackTarget = null;
        }


        /// <summary>
        /// Turns halfway toward the target on each call, so facing converges over several frames; a
        /// zero direction is skipped because it has no look rotation.
        /// </summary>
        void SmoothLookAt(Transform target)
        {
            Vector3 dirAttackTarget = target.position - transform.position;
            if (dirAttackTarget != Vector3.zero)
            {
                Quaternion targetRot = Quaternion.LookRotation(dirAttackTarget, Vector3.up);
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.5f);
            }
        }

        /// <summary>
        /// Entering Attack restarts the combo at slot 0; chained mode attacks at once, while
        /// cooldown mode waits for Update's timer check.
        /// </summary>
        public void OnAttackStateEnter()
        {
            nowAttackCounter = 0;
            if (_attackCD < 0)
            {
                OnAttackStart();
            }
        }

        private void OnAttackStart()
        {
            OnAttackStartRPC(attackTarget.characterHealth);
        }

        /// <summary>
        /// Resets the cooldown timer, cross-fades over 0.08 s into the animator state for the
        /// current combo step at _animationSpeed, then has that step's slot build its SkillInfo.
        /// </summary>
        private void OnAttackStartRPC(CharacterHealth target)
        {
            if (target == null)
            {
                return;
            }
            AttackTarget(target);
            _attackCDTimer = 0f;
            characterState.animator.SetBool("attack" + @nowAttackCounter, true);
            characterState.animator.CrossFade("attack" + @nowAttackCounter, 0.08f);
            characterState.animator.speed = _animationSpeed;
            AttackSlots[nowAttackCounter].Prepare(null);
        }

        /// <summary>
        /// Spawns only when Prepare left a skillInfo with a user; the combo advances either way.
        /// </summary>
        private void OnAttack()
        {
            if (characterState.IsCurrentState(CharacterFSM.State.Attack) && attackTarget != null)
            {
                if (AttackSlots[nowAttackCounter].skillInfo.user != null)
                    AttackSlots[nowAttackCounter].Spawn();
                NextAttack();
            }
        }

        /// <summary>
        /// Out of range with alwaysFinishAttack set, it chases or drops the target depending on
        /// lockTarget; without that flag Update already handles range. In range in chained mode, it
        /// starts the next attack at once, which is how attacks repeat above baseAttackRate.
        /// </summary>
        public void OnAttackEndManual()
        {
            if (attackTarget != null)
            {
                if (attackTarget.characterHealth.isAlive)
                {
                    if (Vector3.Distance(transform.position, attackTarget.transform.position) >
                        characterAttack.attackRadius + attackTarget.characterHealth.skinRadius)
                    {
                        if (alwaysFinishAttack)
                        {
                            if (lockTarget)
                            {
                                characterState.ProcessEvent(CharacterFSM.Event.Run_to_position,
                                    attackTarget.transform.position);
                            }
                            else
                            {
                                StopAttack();
                                characterState.ProcessEvent(CharacterFSM.Event.Enemy_miss);
                            }
                        }
                    }
                    //在没有找到新的敌人继续追杀前进的中途发动攻击
                    else if (_attackCD < 0f)
                    {
                        OnAttackStart();
                    }
                }
            }
        }

        /// <summary>
        /// Requires being 0.1 inside reach and no wall or door collider on the straight line to the
        /// target; false with no target.
        /// </summary>
        public bool IsAlreadyReachAttackRange()
        {
            if (attackTarget != null)
            {
                bool distanceIn = Vector3.Distance(transform.position, attackTarget.transform.position) <=
                                  attackRadius + attackTarget.characterHealth.skinRadius - 0.1f;
                bool raycastIn = !Physics.Raycast(transform.position,
                    attackTarget.transform.position - transform.position,
                    Vector3.Distance(transform.position, attackTarget.transform.position), LayerManager.ins.wall | LayerManager.ins.door);
                 return distanceIn && raycastIn;
            }

            return false;
        }

        /// <summary>
        /// Clears the finished step's animator bool and wraps the counter, e.g. with 3 slots it
        /// runs 0, 1, 2, 0.
        /// </summary>
        void NextAttack()
        {
            characterState.animator.SetBool("attack" + @nowAttackCounter, false);
            nowAttackCounter++;
            if (nowAttackCounter >= AttackSlots.Count)
            {
                nowAttackCounter = 0;
            }
        }

        /// <summary>
        /// Above baseAttackRate the cooldown is disabled and the animator plays faster, e.g. base 1
        /// and rate 2.5 give speed 2.5. Otherwise the cooldown is 1/rate seconds, e.g. rate 0.5
        /// gives 2 s, and the timer is filled so the next attack is ready.
        /// </summary>
        public void InitAttackRate(float targetAttackRate)
        {
            if (targetAttackRate > baseAttackRate)
            {
                _attackCD = -1;
                _animationSpeed = targetAttackRate / baseAttackRate;
            }
            else
            {
                _attackCD = 1f / targetAttackRate;
                _attackCDTimer = _attackCD;
                _animationSpeed = 1;
            }
            // Outside Attack, OnAttackStartRPC applies the speed at the next attack.
            if (characterState.IsCurrentState(CharacterFSM.State.Attack))
            {
                characterState.animator.speed = _animationSpeed;
            }
            originAttackSpeed = targetAttackRate;
        }
        /// <summary>
        /// Keeps the mode InitAttackRate chose. The timer runs at rate/originAttackSpeed, e.g.
        /// origin 0.5 and new rate 1 double it, and the animator at rate/baseAttackRate.
        /// InitAttackRate must have set originAttackSpeed first.
        /// </summary>
        public void ChangeAttackSpeed(float targetAttackRate)
        {
            _attackSpeedMul = targetAttackRate / originAttackSpeed;
            _animationSpeed = targetAttackRate / baseAttackRate;
            if (characterState.IsCurrentState(CharacterFSM.State.Attack))
            {
                characterState.animator.speed = _animationSpeed;
            }
        }

        /// <summary>
        /// Restores alertRadius once extraAlertTime passes with no new hurt alert.
        /// </summary>
        private void CheckExtraAlert()
        {
            if (extraAlert)
            {
                extraAlertTimer += Time.deltaTime;
                if (extraAlertTimer > extraAlertTime)
                {
                    extraAlertTimer = 0;
                    extraAlert = false;
                    alertRadius = _originAlertRadius;
                }
            }
        }
    
        /// <summary>
        /// Repeated calls keep the radius widened, because each call restarts the timer.
        /// </summary>
        public void ExtraHurtAlert()
        {
            if (!extraAlert)
            {
                alertRadius = extraHurtAlertRadius;
                extraAlert = true;
            }
            extraAlertTimer = 0;
        }
    }

    [Serializable]
    public class CharacterAttackSlot : CharacterSkillSlot
    {
        private CharacterAttack _characterAttack;

        /// <summary>
        /// Looks up the preloaded skill object by name; when needPreload is set, it spawns and
        /// despawns one instance so the pool already holds it.
        /// </summary>
        public void InitAttackSlot(CharacterAttack attackCom)
        {
            _characterAttack = attackCom;
            Owner = attackCom.characterSkill;
            args = new float?[] { 0f };
            isMagicDamage = _characterAttack.isMagicDamage;
            magicEarning = _characterAttack.magicEarning;
            physicsEarning = _characterAttack.physicsEarning;
            skillObject = CharacterManager.GetPreloadSkill(skillObjectName);
            InitGatherEffect();
            if (skillObject.needPreload)
            {
                Pool.DespawnSkill(Pool.SpawnSkill(skillObject.gameObject));
            }
        }

        /// <summary>
        /// Ignores useInfo and aims at the attack component's current target; returns early,
        /// leaving the previous skillInfo, when Owner or the target is null.
        /// </summary>
        public override void Prepare(SkillUseInfo useInfo = null)
        {
            if (Owner == null)
            {
                Debug.LogWarning(index + "  准备攻击的时候owen 为空");
                return;
            }
            if (_characterAttack.attackTarget == null)
            {
                Debug.LogWarning(index + "  准备攻击的时候attack target 为空");
               return;
            }
            if (gatherEffect != null)
            {
                gatherEffect.SetActive(true);
            }
            Transform mountPoint = null;
            // The mount point comes from the skill object's own type or from the slot's type; the
            // Dictionary indexer throws KeyNotFoundException if the owner lacks that key.
            if (useSkillBuildInMountPoint)
            {
                mountPoint = Owner.mountPointsDic[skillObject.mpType];
            }
            else
            {
                mountPoint = Owner.mountPointsDic[mountPointType];
            }

            // Target position and rotation are recorded at prepare time, along with the owner's
            // DirectDamage flag.
            skillInfo = new SkillInfo(this, _characterAttack.attackTarget.transform.position, _characterAttack.attackTarget.transform.rotation, Owner, _characterAttack.attackTarget, mountPoint, isPassive, Owner.characterAttack.DirectDamage);
            skillObject.CallPreWarm(skillInfo);
        }
    }
}
