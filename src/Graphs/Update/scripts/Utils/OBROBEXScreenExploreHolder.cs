/*
 * Triggers a screen explore effect at the screen centre on enable, on skill spawn, or both, using
 * the curve, time and rangeMulti set here.
 */
using UnityEngine;

public class ScreenExploreHolder : Game.SkillBaseAssist
{
	public AnimationCurve curve;

	public bool atEnable;

	public bool atSpawned;

	public float time = 0.5f;

	public float rangeMulti = 1f;

	private void Awake()
	{
		// atSpawned is read only here, so changing it after Awake has no effect.
		if (this.skillBase && this.atSpawned)
		{
			this.skillBase.doSkillSpawned += new Game.SkillBase.OnSkillSpawned(this.skillBase_doSkillSpawned);
		}
	}

	private void skillBase_doSkillSpawned()
	{
		OBROBEXScreenExplore.Explore(this.curve, new Vector2(0.5f, 0.5f), this.time, this.rangeMulti);
	}

	private void OnEnable()
	{
		if (this.atEnable)
		{
			OBROBEXScreenExplore.Explore(this.curve, new Vector2(0.5f, 0.5f), this.time, this.rangeMulti);
		}
	}
}
