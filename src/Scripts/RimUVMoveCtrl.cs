/*
 * Switches the rim and UV-scroll shader settings on body and weapon renderers between levels.
 * Start stores each renderer's current values as its base. ChangeLevel first puts every renderer
 * back to its base, then writes the chosen level's values onto the body group, the weapon group,
 * or both, as the level's flags select. Update watches the first body renderer's material and
 * applies the current level again when that material is replaced.
 */
using UnityEngine;
namespace Game
{
	public class RimUVMoveCtrl : MonoBehaviour
	{
		[System.Serializable]
		public struct RUVMinfo
		{
			public Color TexMoveTint;
			public float TexMovePower;
			public Vector2 MoveSpeed;
			public Color RimColor;
			public float RimPower;
			public bool OnWeapon;
			public bool OnBody;
		}
		[HideInInspector]
		public int Level;
		public Renderer[] Body;
		public Renderer[] Weapon;
		public RUVMinfo[] RUVMLevels;

		/// <summary>
		/// Each entry matches the renderer at the same index in Body or Weapon.
		/// </summary>
		RUVMinfo[] bodyInitRUVM;
		RUVMinfo[] weaponInitRUVM;
		void Start()
		{
			bodyInitRUVM = new RUVMinfo[Body.Length];
			for (int i = 0; i < Body.Length; i++)
			{
				bodyInitRUVM[i] = GetRUVMInfo(Body[i]);
			}
			weaponInitRUVM = new RUVMinfo[Weapon.Length];
			for (int i = 0; i < Weapon.Length; i++)
			{
				weaponInitRUVM[i] = GetRUVMInfo(Weapon[i]);
			}
			// Start and Update read Body[0], so at least one body renderer is needed.
			preMat = Body[0].material;
		}

		Material preMat;
		void Update()
		{
			if (Body[0].material != preMat)
			{
				preMat = Body[0].material;
				// A new material starts from its own values, so the level is applied again on top
				// of them.
				ChangeLevel(Level);
			}
		}

		public void ChangeLevel(int level)
		{
			Level = level;
			// Restoring the base first means a group whose flag is off falls back to its stored
			// values.
			InitRUVM();
			// level must be a valid index into RUVMLevels.
			if (RUVMLevels[level].OnBody)
			{
				foreach (var body in Body)
				{
					SetRUVMInfo(RUVMLevels[level], body);
				}
			}
			if (RUVMLevels[level].OnWeapon)
			{
				foreach (var weapon in Weapon)
				{
					SetRUVMInfo(RUVMLevels[level], weapon);
				}
			}
		}

		public void InitRUVM()
		{
			int count = 0;
			foreach (var rend in Body)
			{
				SetRUVMInfo(bodyInitRUVM[count++], rend);
			}
			count = 0;
			foreach (var rend in Weapon)
			{
				SetRUVMInfo(weaponInitRUVM[count++], rend);
			}
		}
		public void SetRUVMInfo(RUVMinfo info, Renderer rend)
		{
			rend.material.SetColor("_TexMoveTint", info.TexMoveTint);
			rend.material.SetFloat("_TexMovePower", info.TexMovePower);
			rend.material.SetFloat("_SpeedX", info.MoveSpeed.x);
			rend.material.SetFloat("_SpeedY", info.MoveSpeed.y);
			rend.material.SetColor("_RimColor", info.RimColor);
			rend.material.SetFloat("_RimPower", info.RimPower);
		}
		public RUVMinfo GetRUVMInfo(Renderer rend)
		{
			RUVMinfo info = new RUVMinfo();
			info.TexMoveTint = rend.material.GetColor("_TexMoveTint");
			info.TexMovePower = rend.material.GetFloat("_TexMovePower");
			info.MoveSpeed = new Vector2(rend.material.GetFloat("_SpeedX"), rend.material.GetFloat("_SpeedY"));
			info.RimColor = rend.material.GetColor("_RimColor");
			info.RimPower = rend.material.GetFloat("_RimPower");
			return info;
		}
	}
}
