/*
 * Gives the game one shared place for prefab references that load only when first used. Each
 * ResObject pairs a serialized name with a type that picks where to load from: the hud or effect
 * folder through UResources, or plain Unity Resources. GameObjectManager is a singleton whose
 * serialized fields hold such references for HUD elements, warnings, drops and effects, plus three
 * effect names kept as strings. Callers read a field and either use Obj or convert it implicitly
 * to GameObject.
 */
using System;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// 资源对象类
	/// </summary>
	[Serializable]
	public struct ResObject
	{
		public string name;
		[SerializeField]
		private ResObjectType type;

		private GameObject _object;
		public GameObject Obj
		{
			get
			{
				// Unity's null comparison is also true for a destroyed object, so a destroyed
				// cached object is loaded again here.
				if (_object == null)
				{
					// Any type not listed below leaves _object null, and null is returned.
					switch (type)
					{
						case ResObjectType.HUD:
							_object = XPlugin.Update.UResources.Load<GameObject>("update/hud/" + name);
							break;
						case ResObjectType.Effect:
							_object = XPlugin.Update.UResources.Load<GameObject>("update/effect/" + name);
							break;
						case ResObjectType.ResLoad:
							_object = Resources.Load(name) as GameObject;
							break;
					}
				}
				return _object;
			}
		}

		public static implicit operator GameObject(ResObject resObject)
		{
			return resObject.Obj;
		}
	}

	public class GameObjectManager : Singleton<GameObjectManager>
	{

		[SerializeField]
		[CheckResourceAttr("")]
		public string commonInvicibleEffect;

		[SerializeField]
		[CheckResourceAttr("")]
		public string commonMInvicibleEffect;

		[CheckResourceAttr("")]
		[SerializeField]
		public string commonPInvicibleEffect;

		public ResObject hudSkillNameEnemy;
        public ResObject hudSkillNameAlly;



		public ResObject coinEffectPrefab;

		public ResObject bossIndicatorPrefab;

		public ResObject runePreWarnCirclePrefab;

		public ResObject runePreWarnLinePrefab;



		public ResObject runePreWarnSectorPrefab;

		public ResObject EnchantEffect;

		public ResObject dialogHUDPrefab;

		public ResObject lessHPHUDPrefab;

		public ResObject lessHPCriticalHUD_Prefab;

		public ResObject addHPHUDPrefab;

		public ResObject oneHitKillHUDPrefab;

		public ResObject missHUDPrefab;

		public ResObject progressHUDPrefab;

		public ResObject simpleRedProgHUDPrefab;

		public ResObject mImmunityHUDPrefab;
		
		public ResObject pImmunityHUDPrefab;



		public ResObject dropItemPrefab;



		public ResObject hud_buff_prefab;

		public ResObject hud_debuff_prefab;

		public ResObject hud_skill_timer_prefab;

		public ResObject daluandouEffect;

		public ResObject PotionHpPrefab;



		public ResObject HeroSpawnEffect;


		protected override void Awake()
		{
			base.Awake();
		}
	}
}
