/*
 * Drives a character's animation state machine. Awake adds audio and end-of-animation components,
 * builds an AnimatorOverrideController that swaps this character's death, run, faint, attack,
 * skill and idle clips into the base controller, and subscribes every CharacterFSM enter/leave
 * callback to the handlers here. Events from Hold/UnHold, ProcessEvent, HandleServerEvent and
 * SendSkillEventToServer all go to fsm.processEvent, which fires those handlers. The handlers set
 * animator parameters and call sibling components. When a clip finishes, OnAnimatorStateEnd picks
 * a doXxxEnd action by the current FSM state, so those actions must be assigned from outside
 * before clips end.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using XPlugin.Update;
using XLua;

namespace Game
{
	/// <summary>
	/// 表示了当前角色的状态机,播放动画、播放特效、播放声音等相关信息
	/// 正常来说,角色是一个状态机:待战（idle）、fire(激活)、run（奔跑）、jump(跳跃)、dead（死亡）、stun(晕) cast(交互)
	/// </summary>
	public class CharacterState : CharacterCom
	{
		public new Animator animator;
		public AnimationClip deathClip;
		public AnimationClip runClip;
		public AnimationClip faintClip;
		[NonSerialized]
		[EnumFlag]
		public CharacterUnion union;//归属
		[NonSerialized]
		public GameClient.HeroInfo heroInfo;//本角色相关信息，该信息来自服务器;是由外部赋值的
		#region
		public CharacterFSM fsm;
		bool thisAnimAlreadyEnd;
		public Action doSkillEnd;
		public Action doIdleEnd;
		public Action doAttackEnd;
		public Action doDeathEnd;
		[NonSerialized]
		public bool isHoldState;//是否是被当前角色hold住的状态,此时需要播放hold的动画
		[NonSerialized]
		public AnimatorCheckEnd animatorCheckEnd;//动画播放完成使用会使用此组件来判断
		//自定义键值对
		public Dictionary<string,object> CustomValue = new Dictionary<string,object>();
		#endregion

		/// <summary>
		/// Returns opt when the key is absent; a stored value of an incompatible type makes the
		/// cast throw InvalidCastException.
		/// </summary>
		public T GetCustomValue<T>(string key, T opt = default(T))
		{
			object res;
			if (CustomValue.TryGetValue(key, out res))
				return (T)res;
			return opt;
		}

		public void SetCustomValue(string key, object value)
		{
			if (CustomValue.ContainsKey(key))
				CustomValue[key] = value;
			else 
				CustomValue.Add(key, value);
		}

        protected override void Awake()
        {
        	base.Awake ();
        	gameObject.AddComponent<GameAudioControl>();
        	// The check component watches this character's animator and reports finished states to
        	// OnAnimatorStateEnd; CharacterUIShow.Start also subscribes to it, which relies on
        	// Awake having run first.
        	animatorCheckEnd = gameObject.AddComponent<AnimatorCheckEnd>();
        	animatorCheckEnd.animator = animator;
        	animatorCheckEnd.OnAnimatorStateEnd+=OnAnimatorStateEnd;
			//替换默认动画,一个角色有run idle death三个动画以及若干个skill动画，美术修改动画素材或者新的动画加入后修改这里
			var basecontroller = animator.runtimeAnimatorController;
			// Override keys must match clip names in the base controller, numbered by list index:
			// attack slot 0 becomes "attack0", skill slot 2 "skill2", idle clip 1 "idle1".
			var overrideConteoller = new AnimatorOverrideController();
			overrideConteoller.runtimeAnimatorController = basecontroller;
			overrideConteoller["death"] = deathClip;
        	overrideConteoller["run"] = runClip;
			overrideConteoller["faint"] = faintClip;
			for(int i=0;i<characterAttack.AttackSlots.Count;i++)
			{
				overrideConteoller["attack"+i] = characterAttack.AttackSlots[i].animation;
			}
			for(int i=0;i<characterSkill.skillSlots.Count;i++)
			{
				overrideConteoller["skill"+i] = characterSkill.skillSlots[i].animation;
			}
			for(int i=0;i<characterIdle.idleAniamtionClips.Count;i++)
			{
				overrideConteoller["idle"+i] = characterIdle.idleAniamtionClips[i].idleClip;
			}
			animator.runtimeAnimatorController = overrideConteoller;
			//状态机设定
			fsm = new CharacterFSM();
			fsm.OnAttackEnter+=OnAttackEnter;
			fsm.OnAttackLeave+=OnAttackLeave;
			fsm.OnDeathEnter+=OnDeathEnter;
			fsm.OnDeathLeave+=OnDeathLeave;
			fsm.OnIdleEnter+=OnIdleEnter;
			fsm.OnIdleLeave+=OnIdleLeave;
			fsm.OnRunEnter+=OnRunEnter;
			fsm.OnRunLeave+=OnRunLeave;
			fsm.OnSkillEnter+=OnSkillEnter;
			fsm.OnSkillLeave+=OnSkillLeave;
			fsm.OnFaintEnter+=OnFaintEnter;
			fsm.OnFaintLeave+=OnFaintLeave;
			fsm.OnReachPos+=OnReachPos;
        }

		/// <summary>
		/// Dispatch depends on the FSM state, not the clip, except in Skill, where only clips whose
		/// name begins with "skill" end it; skill0 to skill4 are cleared before doSkillEnd. States
		/// such as Run and Faint do nothing here.
		/// </summary>
		void OnAnimatorStateEnd(AnimatorStateInfo animatorStateInfo,AnimationClip clip)
		{
			switch(fsm.currentState())
			{
			case CharacterFSM.State.Attack:
				doAttackEnd();
				break;
			case CharacterFSM.State.Death:
				doDeathEnd();
				break;
			case CharacterFSM.State.Idle:
				doIdleEnd();
				break;
			case CharacterFSM.State.Skill:
				var aniName = clip.name;
				if(aniName.StartsWith("skill"))
				{
					for(int i=0;i<5;i++)
					{
						animator.SetBool("skill"+i,false);
					}
					doSkillEnd();
				}
				break;
			}
		}

		void OnDestroy()
		{
			// UI display copies and characters already dead skip the notification; otherwise a
			// destroyed living character is reported to GameEvent as dead.
			if(!characterUiShow.isUIShow && characterHealth.isAlive && Singleton<GameEvent>.Ins != null)
			{
				Singleton<GameEvent>.Ins.OnCharacterDead(typeof(CharacterState), this, null);
			}
		}

		public override void OnApplyHeroInfo(GameClient.HeroInfo heroInfo, bool applyIntensity)
		{
			// Only stores the info; applyIntensity is not used here.
			this.heroInfo = heroInfo;
		}

		void Update()
		{
		}

		public bool IsCurrentState(CharacterFSM.State state)
		{
			return fsm.currentState() == state;
		}

		public void Hold()
		{
			// Holding reuses the Faint state, so a held character stops skills and plays the faint
			// animation; UnHold leaves it with Faint_over.
			isHoldState = true;
			ProcessEvent(CharacterFSM.Event.Faint);
		}

		public void UnHold()
		{
			isHoldState = false;
			ProcessEvent(CharacterFSM.Event.Faint_over);
		}
		#region FSM逻辑
		//FSM:接收到eventInfo的事件触发时,会调用对应状态的enter和leave方法
		//死亡状态时,需要强制播放死亡动画
		public void OnFaintEnter(object obj)
		{
			animator.SetBool("faint", true);
			// Entering faint cancels any skill in progress.
			characterSkill.InteruptSkill();
		}

		public void OnFaintLeave(object obj)
		{
			animator.SetBool("faint", false);
		}

		public void OnAttackEnter(object obj)
		{
			characterAttack.OnAttackStateEnter();
		}

		public void OnAttackLeave(object obj)
		{
			for(int i=0;i<3;i++)
			{
				animator.SetBool("attack"+i,false);
			}
			// Restores normal animator speed, which OnRunEnter may have changed to animatorRate.
			animator.speed = 1;
		}

		public void OnDeathEnter(object obj)
		{
			animator.SetTrigger("death");
			// Death order: trigger animation, reset renderer, cancel skill, voice, then move the
			// object and its selection trigger to the dead tag/layer, add the camera-shake push,
			// stop the agent and turn off both colliders so it can no longer be hit or selected.
			// GetComponent<Collider>() needs a Collider on this object.
			characterRenderer.SetAsNormal();
			//一些列的死亡逻辑
			characterSkill.InteruptSkill();
			characterVoice.PlayVoice(CharacterVoiceType.death1,true);
			gameObject.tag = LayerManager.ins.deadTag;
			LayerManager.SetLayer(gameObject, LayerManager.ins.dead);
			LayerManager.SetLayer(characterHealth.enemySelectedTrigger.gameObject, LayerManager.ins.dead);
			//加载死亡动画脚本(自生成和销毁)
			DeathAnimation da = gameObject.AddComponent<DeathAnimation>();
			da.character = characterControl;
			//死亡后无法进入任何状态
			characterControl.DisableAgent();
			//死亡后禁用碰撞体
			GetComponent<Collider>().enabled = false;
			characterHealth.enemySelectedTrigger.enabled = false;
		}
		
		public void OnDeathLeave(object obj)
		{
			// Clears any unconsumed death trigger so it cannot fire again later.
			animator.ResetTrigger("death");
		}
		//idle:待战状态
		public void OnIdleEnter(object obj)
		{

		}

		public void OnIdleLeave(object obj)
		{
			characterIdle.StopIdle();
		}

		public void OnRunEnter(object obj)
		{
			//如果当前由于跳跃或者其他原因已经接近目标了,那么将不再去播放跑步和移动
			if(characterAttack.IsAlreadyReachAttackRange())
			{
				// Posting Reach_attack_range from inside the enter handler moves the FSM on at
				// once, with no run animation or pathing.
				ProcessEvent(CharacterFSM.Event.Reach_attack_range, null);
			}
			else
			{
				animator.SetBool("run", true);
				animator.Play("run");
				animator.speed = characterControl.animatorRate;
				// obj must be a boxed Vector3 target; any other value makes the cast throw.
				characterControl.MoveWithPathFind((Vector3)obj);
			}
		}
		//跳出状态机后要执行的脚本
		public void OnRunLeave(object obj)
		{
			animator.SetBool("run", false);
			animator.speed = 1;
			characterControl.Stop();
		}

		public void OnSkillEnter(object obj)
		{
			// skillIndex selects the bool, e.g. index 2 sets "skill2".
			animator.SetBool("skill"+characterSkill.skillUseInfo.skillIndex, true);
			characterSkill.OnSkillStateEnter();
		}

		public void OnSkillLeave(object obj)
		{
			// Clears one bool per skill slot, then calls cancelSkillCallback whenever the Skill
			// state is left, if one is set.
			for(int i=0,count=characterSkill.skillSlots.Count; i<count;i++)
			{
				animator.SetBool("skill"+i,false);
			}
			if(characterSkill.skillUseInfo.cancelSkillCallback != null)
			{
				characterSkill.skillUseInfo.cancelSkillCallback();
			}
		}

		void OnReachPos(object obj)
		{
		}


		/// <summary>
		/// FSM针对服务端返回的角色状态,会有一个固定状态
		/// </summary>
		/// <param name="eventInfo">Event info.</param>
		public void ProcessEvent(CharacterFSM.Event eventInfo, object otherInfo = null)
		{
			// Goes straight to fsm.processEvent through HandleServerEvent with no further
			// handling.
			HandleServerEvent(eventInfo, otherInfo);
		}

		public void HandleServerEvent(CharacterFSM.Event eventInfo, object otherInfo = null)
		{
			fsm.processEvent(eventInfo, otherInfo);
		}

		public void SendSkillEventToServer(SkillUseInfo useInfo)
		{
			fsm.processEvent(CharacterFSM.Event.Use_skill);
		}
		#endregion
	}
}
