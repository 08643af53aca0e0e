/*
 * Unity components drive trail and particle effects, skill helpers and HUD drop items, plus a
 * plain-object damage tally. The two sprite-sheet animators step a texture offset through a grid
 * of cells at a fixed rate, while TrailTrans rescales a trail's size curve over a duration and
 * puts the saved keys back on disable. DamageStatis subscribes to GameEvent when constructed,
 * creates a per-union tally as characters spawn, and adds hurt damage to the attacker's per-hero
 * entry. ShowDropItem spawns pooled HUD items that fly out along curves, then move to the package
 * icon and despawn.
 */
using System.Collections;
using System.Collections.Generic;
using GameClient;

public class TrailSpriteSheetAnim : UnityEngine.MonoBehaviour {
	public PigeonCoopToolkit.Effects.Trails.TrailRenderer_Base Trail;
	public UnityEngine.Vector2 SheetSize;
	public int FPS;
	float timer;
	float SPF;
	UnityEngine.Vector2 frame;
	public TrailSpriteSheetAnim() {}
	void OnEnable () {
		timer = 0f;
		// SPF is seconds per frame, so an FPS of 12 gives about 0.083 s; an FPS of 0 makes it
		// infinite in float math and the frame then never advances.
		SPF = 1f / FPS;
		frame = UnityEngine.Vector2.zero;
		// The texture is scaled to show a single cell: a 4x2 sheet gives a scale of (0.25, 0.5).
		Trail.TrailData.TrailMaterial.SetTextureScale("_MainTex",new UnityEngine.Vector2(1f/SheetSize.x, 1f/SheetSize.y));
	}
	/// <summary>
	/// Frames advance along x, wrap to the next row in y, and go back to (0,0) after the last row.
	/// </summary>
	void Update () {
		timer += UnityEngine.Time.deltaTime;
		if (timer >= SPF) {
			// Subtracting SPF instead of zeroing keeps the leftover time, so the average rate
			// holds under uneven deltaTime, though at most one frame advances per Update.
			timer -= SPF;
			frame.x++;
			if (frame.x >= SheetSize.x) {
				frame.x = 0;
				if (++frame.y >= SheetSize.y) {
					frame.y = 0;
				}
			}
			// The offset is the cell's fraction of the sheet: frame (3,1) on a 4x2 sheet gives
			// (0.75, 0.5).
			Trail.TrailData.TrailMaterial.SetTextureOffset("_MainTex",new UnityEngine.Vector2(frame.x/SheetSize.x, frame.y/SheetSize.y));
		}
	}
}

/// <summary>
/// Same stepping as above, but on Unity's built-in TrailRenderer material and with an optional
/// random start cell.
/// </summary>
public class TrailSpriteSheetAnim_origin : UnityEngine.MonoBehaviour {
	public UnityEngine.TrailRenderer Trail;
	public UnityEngine.Vector2 SheetSize;
	public int FPS;
	public bool randomStarting = true;
	float timer;
	float SPF;
	UnityEngine.Vector2 frame;
	void OnEnable () {
		timer = 0f;
		SPF = 1f / FPS;
		
		if (randomStarting)		{
			// Integer Random.Range excludes its maximum, so each coordinate lands in 0 to
			// SheetSize-1.
			frame = new UnityEngine.Vector2((float)UnityEngine.Random.Range(0,(int)SheetSize.x),(float)UnityEngine.Random.Range(0,(int)SheetSize.y));
		}
		else		{
			frame = UnityEngine.Vector2.zero;	
		}
		Trail.material.SetTextureScale("_MainTex",new UnityEngine.Vector2(1f/SheetSize.x, 1f/SheetSize.y));
	}
	void Update () {
		timer += UnityEngine.Time.deltaTime;
		if (timer >= SPF) {
			timer -= SPF;
			frame.x++;
			if (frame.x >= SheetSize.x) {
				frame.x = 0;
				if (++frame.y >= SheetSize.y) {
					frame.y = 0;
				}
			}
			Trail.material.SetTextureOffset("_MainTex",new UnityEngine.Vector2(frame.x/SheetSize.x, frame.y/SheetSize.y));
		}
	}
}

public class TrailTrans : UnityEngine.MonoBehaviour {
	
	public UnityEngine.AnimationCurve SizeScaleCurve;
	public float Duration;
	public PigeonCoopToolkit.Effects.Trails.TrailRenderer_Base Trail;
	
	float timer;
	UnityEngine.Keyframe[] oriKeys;

	public TrailTrans() {}

	void OnEnable () {
		timer = 0f;
		// The original keys are captured once per enable; Update always scales these, not the
		// already scaled keys, so scaling does not compound from frame to frame.
		oriKeys = Trail.TrailData.SizeOverLife.keys;
	}

	void OnDisable()
	{
		Trail.TrailData.SizeOverLife.keys = oriKeys;
	}

	void Update () {
		// Timer is advanced before evaluation, so the last applied scale may use a time just past
		// Duration; after that the keys stay as they are until disable.
		if (timer < Duration) {
			timer = timer + UnityEngine.Time.deltaTime;
			for (int i = 0; i < oriKeys.Length; i++)
			{ 
				var key = oriKeys[i];
				// With a curve value of 0.5 a key of value 2 becomes 1.
				key.value *= SizeScaleCurve.Evaluate(timer / Duration);
				Trail.TrailData.SizeOverLife.MoveKey(i,key);
			}
		}
	}
}
namespace Game
{
/// <summary>
/// For about DropTime seconds after enable, spawns an Icicle skill at a random point around this
/// object every Interval seconds.
/// </summary>
public class Wizard : SkillBaseAssist {
	public SkillBase Icicle;
	public float AreaRadius;
	public float Height;
	public float DropTime;
	public float Interval;
	
	float usedTime;
	float timerInterval;

	public Wizard() {}
	void OnEnable () {
		usedTime = 0;
		timerInterval = 0f;
	}
	void Update () {
		// The <= check lets updates continue until usedTime first exceeds DropTime.
		if (usedTime <= DropTime) {
			usedTime += UnityEngine.Time.deltaTime;
			timerInterval += UnityEngine.Time.deltaTime;
			if (timerInterval >= Interval) {
				// Resetting to zero drops any leftover time, so drops can space out slightly
				// longer than Interval.
				timerInterval = 0f;
				drop();
			}
		}
	}
	void drop() {
		UnityEngine.Vector3 posOffset = getRandomPos();
		UnityEngine.Vector3 pos = transform.position + posOffset;
		var info = skillBase.skillInfo;
		info.position = pos;
		var bullet = SkillBase.SpawnSkill(Icicle,info,true);
	}
	UnityEngine.Vector3 getRandomPos() {
		// Offsets are uniform over a square of side 2*AreaRadius, not a circle, always at the
		// fixed Height.
		float x = UnityEngine.Random.Range(-AreaRadius,AreaRadius);
		float z = UnityEngine.Random.Range(-AreaRadius,AreaRadius);
		return new UnityEngine.Vector3(x,Height,z);
	}
}
public class AttackTrailEnable : UnityEngine.MonoBehaviour {
	public CharacterState characterState;
	public PigeonCoopToolkit.Effects.Trails.TrailRenderer_Base[] betterTrailCom;
	public AttackTrailEnable() {}
	/// <summary>
	/// In the editor, fills the reference from the same GameObject when it is left empty.
	/// </summary>
	void OnValidate () {
		if (characterState == null) {
			characterState = GetComponent<CharacterState>();
		}
	}
	void Start () {
		// Leaving either an attack or a skill turns every trail's emission off.
		characterState.fsm.OnAttackLeave += (o) => {
			OnPowerEnd();
		};
		characterState.fsm.OnSkillLeave += (o) =>{
			OnPowerEnd();
		};
	}

	void OnPowerStart()
	{
		// Emission is switched on only while the state machine is in Attack.
		if (characterState.IsCurrentState(CharacterFSM.State.Attack))
		{
			for (int i = 0; i < betterTrailCom.Length; i++)
			{
				betterTrailCom[i].Emit = true;
			}
		}
	}

	void OnPowerEnd()
	{
		for (int i = 0; i < betterTrailCom.Length; i++)
		{
			betterTrailCom[i].Emit = false;
		}
	}
}

public class AudioListenerControl : UnityEngine.MonoBehaviour {
	public AudioListenerControl() {}
}
public class BatTrigger : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject g;
    public BatTrigger() {}   
    /// <summary>
    /// When the player's collider enters, the target object is shown and this trigger disables
    /// itself, so it fires once per activation.
    /// </summary>
    void OnTriggerEnter (UnityEngine.Collider other) {
		if (other.CompareTag(LayerManager.ins.playerTag)) {
			g.SetActive(true);
			gameObject.SetActive(false);
		}  
	}
}
}

public class CameraStartPos : Singleton<CameraStartPos> {
}

namespace Game
{
public class CharacterShadow : UnityEngine.MonoBehaviour {
    public UnityEngine.Color shadowColor;
    public CharacterShadow() {
        // Default shadow colour is black at 75% alpha.
        this.shadowColor = new UnityEngine.Color(0f, 0f, 0f, 0.75f);
    }
    void Awake () {
        // MeshFilter.mesh gives this renderer its own mesh instance, so painting every vertex with
        // shadowColor leaves the shared asset as it is.
        UnityEngine.Mesh m = GetComponent<UnityEngine.MeshFilter>().mesh;
        UnityEngine.Color[] colors = new UnityEngine.Color[m.vertexCount];
        for (int i = 0; i < m.vertexCount; i++) {
            colors[i] = shadowColor;
        }
        m.colors = colors;
    }
}
        
public class CleanPoolWhenLoad : UnityEngine.MonoBehaviour {
    LTHUtility.Pool pool;
    public CleanPoolWhenLoad() {}
    void Awake () {
        pool = GetComponent<LTHUtility.Pool>();
        // Subscribed here and removed in OnDestroy, so a destroyed object is not called on later
        // scene loads.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
    }
    void OnDestroy () {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
    }
    void OnSceneLoaded (UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode) {
        pool.Clean(true);
    }
}



public class ControlledHero : Singleton<ControlledHero> {
    private UnityEngine.Transform _target;

    public ControlledHero() {
    }

    protected override void Awake() {
        base.Awake();
        // The follower starts inactive until a target is given.
        base.gameObject.SetActive(false);
    }

    public void SetTarget(UnityEngine.Transform trans) {
        // Toggling off then on around the change makes components on this object get disable and
        // enable callbacks for the new target.
        base.gameObject.SetActive(false);
        this._target = trans;
        base.gameObject.SetActive(true);
    }

    private void Update() {
        if (this._target != null) {
            // Position and rotation are copied from the target every frame; with no target the
            // object stays where it is.
            base.transform.position = this._target.position;
            base.transform.rotation = this._target.rotation;
        }
    }
}
public class DamageStatis
{
	/// <summary>
	/// Reads Union_2's tally; when that union has no entry a new empty list is returned and not
	/// stored.
	/// </summary>
	public List<HeroDamageStatis> MineDamages
	{
		get
		{
			if (DamageStatisUnions.ContainsKey(CharacterUnion.Union_2))
			{
				return DamageStatisUnions[CharacterUnion.Union_2].HeroDamages;
			}
			return new List<HeroDamageStatis>();
		}
	}
	
	public List<HeroDamageStatis> EnemyDamages
	{
		get
		{
			if (DamageStatisUnions.ContainsKey(CharacterUnion.Union_4))
			{
				return DamageStatisUnions[CharacterUnion.Union_4].HeroDamages;
			}
			return new List<HeroDamageStatis>();
		}
	}

	public Dictionary<CharacterUnion, UnionDamageStatis> DamageStatisUnions;

	public DamageStatis()
	{
		DamageStatisUnions = new Dictionary<CharacterUnion, UnionDamageStatis>();
		// A spawned character is added with zero damage so it shows in the tally even if it never
		// hits anything.
		Singleton<GameEvent>.Ins.OnCharacterSpawn += (type, com) =>
		{
			var union = com.characterState.union;
			if (!DamageStatisUnions.ContainsKey(union))
			{
				DamageStatisUnions.Add(union, new UnionDamageStatis());
			}
			
			DamageStatisUnions[union].AddDamage(com, null, 0f, false, false, false, null);
		};
		
		Singleton<GameEvent>.Ins.onCharacterHurt += (murderer, suffer, damage, critical, magic, direct, args) =>
		{
			var union = murderer.characterState.union;
			// Damage is credited to the attacker's union and hero, not the victim's.
			DamageStatisUnions[union].AddDamage(murderer,suffer,damage,critical,magic,direct,args);
		};
	}
}

public class HeroDamageStatis
{
	public GameClient.HeroInfo Hero;
	public XPlugin.Security.AntiCheatValue.cfloat Damage;
	
	public HeroDamageStatis(GameClient.HeroInfo hero, float damage = 0f)
	{
		this.Hero = hero;
		Damage = damage;
	}
}

public class UnionDamageStatis
{
	List<HeroDamageStatis> _heroDamages;

	public UnionDamageStatis()
	{
		_heroDamages = new List<HeroDamageStatis>();
	}

	public List<HeroDamageStatis> HeroDamages
	{
		get
		{
			// Reading the list re-sorts it in descending order: for l=10 and r=30 the comparer
			// gives 20, so l goes after r.
			_heroDamages.Sort((l, r) => (int) (r.Damage.Value - (float) l.Damage.Value));
			return _heroDamages;
		}
	}

	public void AddDamage(CharacterCom murderer, CharacterCom suffer, float damage, bool critical, bool isMagic, bool direct, Dictionary<string,object> customArgs)
	{
		// Entries are matched by == on HeroInfo; going through HeroDamages re-sorts the list on
		// every call.
		HeroDamageStatis statis = HeroDamages.Find((HeroDamageStatis obj) => obj.Hero == murderer.characterState.heroInfo);
		if (statis == null)
		{
			statis = new HeroDamageStatis(murderer.characterState.heroInfo);
			HeroDamages.Add(statis);
		}
		statis.Damage += damage;
	}
}
}

namespace Game
{
public class DelayDistanceParticle : UnityEngine.MonoBehaviour {
	public UnityEngine.ParticleSystem particle;
	float originEmitRate;
	
	public DelayDistanceParticle() {}
	
	void Awake()
	{
		if (particle == null)
		{
			particle = GetComponent<UnityEngine.ParticleSystem>();
		}
	}
	
	void OnEnable()
	{
		// The original rate is saved, then emission is muted for 0.5 s before the coroutine
		// restores it.
		originEmitRate = particle.emissionRate;
		particle.emissionRate = 0;
		StartCoroutine(DelayEnable());
	}

	void OnDisable()
	{
		// Restores the rate when disabled before the delay ends, since Unity stops a component's
		// coroutines on disable.
		particle.emissionRate = originEmitRate;
	}

	IEnumerator DelayEnable()
	{
		yield return new UnityEngine.WaitForSeconds(0.5f);
		particle.emissionRate = originEmitRate;
	}
}
public class DropItem : UnityEngine.MonoBehaviour {
	public UISprite[] sprInfos;
	public float dropTime = 1;
	public UnityEngine.AnimationCurve dropXCurve;
	public UnityEngine.AnimationCurve dropYCurve;
	public UnityEngine.AnimationCurve dropScaleCurve;
	public float collectTime = 1;
	public UnityEngine.AnimationCurve collectTCurve; 
	public UnityEngine.AnimationCurve collectScaleCurve;

	float timer; 
	float totalTime;
	float randomXSpeed;
	UnityEngine.Transform thisTrans;
	float originX;
	float originY;
	bool collect;
	UnityEngine.Vector3 dropOverPos;
	float yFinalPosRandom;
	
	public DropItem () {}
	void Awake () {
		thisTrans = transform;
		// Drop phase runs for dropTime, then collect phase for collectTime.
		totalTime = dropTime + collectTime;
	}

	void Reset(float xSpeed)
	{
		collect = false;
		randomXSpeed = xSpeed;
		timer = 0;
		originX = thisTrans.position.x;
		originY = thisTrans.position.y;
		// Scales the vertical drop curve so items land at varied heights.
		yFinalPosRandom = UnityEngine.Random.Range(0.3f, 1.3f);
	}
	
	void Update () {
		if (timer < totalTime) {
			timer += UnityEngine.Time.deltaTime;
			if (timer < dropTime) {
				var normalized = timer / dropTime;
				var newPos = thisTrans.position;
				newPos.x = originX + randomXSpeed * dropXCurve.Evaluate(normalized);
				newPos.y = originY + dropYCurve.Evaluate(normalized) * yFinalPosRandom;
				thisTrans.position = newPos;
				thisTrans.SetUniformLocalScale(dropScaleCurve.Evaluate(normalized));
			}
			else
			{
				if (!collect)
				{
					collect = true;
					// The position at the end of the drop is captured once as the start point for
					// the lerp to the package icon.
					dropOverPos = thisTrans.position;
				}
				// With dropTime 1 and collectTime 1, a timer of 1.5 gives 0.5.
				var normalized = (timer - dropTime) / collectTime;
				var curveNormalized = collectTCurve.Evaluate(normalized);
				thisTrans.position = UnityEngine.Vector3.Lerp(dropOverPos, UI.PackageIcon.pos, curveNormalized);
				thisTrans.SetUniformLocalScale(collectScaleCurve.Evaluate(normalized));
				if (timer > totalTime)
				{
					Pool.DespawnHUD(gameObject);
					GameModeBase.gameUIInterface.GetPackage();
				}
			}
		}
	}

	void OnClick()
	{
		// A click during the drop skips straight to the collect phase.
		if (timer < dropTime)
		{
			timer = dropTime;
		}
	}

	public static void ShowDropItem(List<GameClient.ItemData> itemDatas, UnityEngine.Vector3 screenPos)
	{
		// Starting spread for horizontal offsets: three items get -2, 0 and 2, centred on the drop
		// point.
		float xRange = -(itemDatas.Count - 1);
		for (int i = 0; i < itemDatas.Count; i++)
		{
			var goItem =
				Pool.SpawnHUD(Singleton<GameObjectManager>.Ins.dropItemPrefab, UI.HUDRoot.instance.transform).transform;
			goItem.SetUniformLocalScale(0);
			// The screen point is converted through the NGUI camera and z is zeroed to keep items
			// on the HUD plane.
			var worldPos = UI.MainNGUICamera.instance.GetComponent<UnityEngine.Camera>().ScreenToWorldPoint(screenPos);
			worldPos.z = 0;
			goItem.position = worldPos;
			
			var dropItem = goItem.GetComponent<DropItem>();
			for (int j = 0; j < dropItem.sprInfos.Length; j++)
			{
				// Each later item's sprites get depth raised by 10 more, so they draw over earlier
				// ones.
				dropItem.sprInfos[j].depth += i * 10;
			}
			dropItem.Reset(xRange);
			xRange += 2f;
		}
	}
}
}
