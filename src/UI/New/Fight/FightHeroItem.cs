/*
 * Per-hero state shared by a list row and its flying team icon.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class FightHeroData
	{
		public bool isSelect;
		public int teamIndex = -1;
		public GameObject flyIcon;
		public GameObject listGO;
		public HeroInfo heroInfo;
	}
}
