/*
 * Turns a hero instance into a display model for UI screens. SetPrefabToUIShow enables this
 * component. Its OnEnable sets isUIShow and switches off the listed behaviours and objects.
 * SetPrefabToUIShow then removes the nav agent and HUD, moves the hierarchy to the UI hero layer
 * and runs the animator on unscaled time. With isUIShow set, Start subscribes to finished
 * animations so a death clip returns to idle0. Idle and death playback requests take effect only
 * while the FSM is in Idle.
 */
using UnityEngine;
using XPlugin.Update;
using XLua;

namespace Game
{
	public class CharacterUIShow:CharacterCom 
	{
		public Vector3 offset;
		public Vector3 bossOffset;
		public Vector3 angle;
		//剧情系统的控制参数
		public Vector3 storyOffset;
		public Vector3 storyRotate;
		public Behaviour[] BehavioursToDisable;
		public GameObject[] GameObjectsToDisable;
		[System.NonSerialized]
		public bool isUIShow;
	    void Start()
	    {
	        if (isUIShow)
	        {
	            // Runs after CharacterState.Awake has created animatorCheckEnd; it subscribes only
	            // if the component was already enabled.
	            this.characterState.animatorCheckEnd.OnAnimatorStateEnd += OnAnimatorStateEnd;
	        }
	    }
	    void OnAnimatorStateEnd(AnimatorStateInfo animatorStateInfo, AnimationClip animationClip)
	    {
	        if (animationClip.name == "death")
	        {
	            // Blends back to the first idle over 0.2 seconds, so the display model never stays
	            // lying dead.
	            this.characterState.animator.CrossFade("idle" + 0, 0.2f);
	        }
	    }

	    void OnEnable()
		{
			// isUIShow also makes CharacterState.OnDestroy skip its death report.
			isUIShow = true;
			if(BehavioursToDisable != null)
			{
				foreach(var i in BehavioursToDisable)
				{
					i.enabled = false;
				}
			}
			if(GameObjectsToDisable != null)
			{
				foreach(var i in GameObjectsToDisable)
				{
					i.SetActive(false);
				}
			}
		}

		void OnDestroy()
		{
			if(UICharacterAudioSource.ins != null)
			{
				// Stops the shared UI voice source when the display model goes away.
				UICharacterAudioSource.Stop();
			}
		}
		
		public void PlayIdleAnimWithAudio()
		{
			var random = 0;
			PlayIdleAnim(random+1);
			var type = (int)random+(int)CharacterVoiceType.voice1;
			PlayAudio((CharacterVoiceType)type);
		}

		public static void PlayObtainAudio(string heroPrefabName)
		{
	        // Loads the hero prefab from "update/hero/" plus the name and plays voice1 through its
	        // CharacterUIShow; PlayChooseAudio does the same.
	        GameObject hero = UResources.Load<GameObject>("update/hero/" + heroPrefabName);
			var icu = hero.GetComponent<CharacterUIShow>();
			icu.PlayAudio(CharacterVoiceType.voice1);
		}

		public static void PlayChooseAudio(string heroPrefabName)
		{
	        GameObject hero = UResources.Load<GameObject>("update/hero/" + heroPrefabName);
			var icu = hero.GetComponent<CharacterUIShow>();
			icu.PlayAudio(CharacterVoiceType.voice1);
		}

		void PlayAudio(CharacterVoiceType type)
		{
			// false routes the clip to UICharacterAudioSource instead of the character's own
			// AudioSource.
			characterVoice.PlayVoice (type,false);
		}

		public void PlayIdleAnim(int index)
		{
			if(characterState.IsCurrentState(CharacterFSM.State.Idle))
			{
	            // Restarts from idle0, then plays the requested idle and sets only its bool. With
	            // four clips and index 2: idle1 false, idle2 true, idle3 false. Index 0 leaves all
	            // false.
	            characterState.animator.Play("idle" + 0);
				this.characterIdle.nowIdleIndex = index;
	            characterState.animator.Play("idle" + index);
				for(int i=1;i<characterIdle.idleAniamtionClips.Count;i++)
				{
					if(i == index)
					{
	                    characterState.animator.SetBool("idle" + i, true);
					}
					else
					{
	                    characterState.animator.SetBool("idle" + i, false);
					}
				}
			}
		}

		[ContextMenu("play death")]
		public void PlayDeathAnim()
		{
			if(characterState.IsCurrentState(CharacterFSM.State.Idle))
			{
	            characterState.animator.CrossFade("death", 0.1f);
			}
		}

		public static CharacterUIShow SetPrefabToUIShow(GameObject g)
		{
			var cus = g.GetComponent<CharacterUIShow>();
			if(cus == null)
			{
	            // Objects without this component, such as monsters, are rejected with null.
	            DebugLogExtensionMethods.LogError(g,"no character ui show in this gameobject,are you try to set a monster to ui show,or you forget add uishow to this hero");
				return null;
			}

			cus.enabled = true;

			var lm = LayerManager.ins;
			GameObject.DestroyImmediate(cus.characterControl.agent);
			GameObject.DestroyImmediate(cus.characterHealth.hud);
			LayerManager.SetLayerRecursion(g,lm.uiHero);
			cus.characterAttack.alwaysFinishAttack = true;
			// Unscaled time keeps the model animating when Time.timeScale is 0; Update(0)
			// evaluates the animator once without advancing time.
			cus.characterState.animator.updateMode = AnimatorUpdateMode.UnscaledTime;
			cus.characterState.animator.Update(0.0f);
			return cus;
		}
	}
}
