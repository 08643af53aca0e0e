/*
 * Drives a pooled healing-potion pickup through a timed sequence. It arcs away from the dropper,
 * rests, then flies into its target, heals it and returns itself to the effect pool. Spawn pulls
 * an instance from the effect pool with a random yaw, so the forward drift in the drop phase heads
 * in a random direction. Spawn then assigns Target. Target is only read in the collect phase, so
 * it only has to be set before DropTime + StayTime has passed. OnEnable resets the timer, the
 * phase and the start position, so a reused pooled instance replays from the start.
 */
using XLua;
using UnityEngine;

namespace Game
{
    public class PotionHp : MonoBehaviour
    {
        /// <summary>
        /// Phases run in declaration order. Finish is an idle end state that lasts until the object
        /// is re-enabled.
        /// </summary>
        enum PotionState
        {
            Drop,
            Stay,
            Collect,
            Finish,
        }


        [System.NonSerialized]
        public CharacterCom Target;
        public AnimationCurve DropCurve;
        public float DropTime = 0.8f;
        public float StayTime = 0.4f;
        public float CollectTime = 0.5f;
        public float MoveSpeed = 1f;
        public GameObject CollectEffect;

        /// <summary>
        /// Counts up from OnEnable. Every phase reads this one clock, so the phase thresholds add
        /// up: DropTime, then DropTime + StayTime, then that plus CollectTime.
        /// </summary>
        float timer = 0f;
        /// <summary>
        /// The resting position at the end of the drop. It is the fixed start point of the collect
        /// lerp.
        /// </summary>
        Vector3 _collectedPos;
        /// <summary>
        /// The position at enable. The curve height is added to its y, so the curve gives an offset
        /// rather than an absolute height.
        /// </summary>
        Vector3 _originPos;
        PotionState state;

        [LuaHotfix]
        public PotionHp() { }

        [LuaHotfix]
        void OnEnable()
        {
            state = PotionState.Drop;
            timer = 0f;
            _originPos = transform.position;
        }

        [LuaHotfix]
        void Update()
        {
            timer += Time.deltaTime;
            switch (state)
            {
                case PotionState.Drop:
                    // Normalised drop progress. For example, with DropTime 0.8 and timer 0.4, _t
                    // is 0.5.
                    float _t = timer / DropTime;
                    float _h = DropCurve.Evaluate(_t);
                    transform.SetPositionY(_originPos.y + _h);
                    // Moves along the local forward axis, which Spawn set to a random yaw.
                    transform.Translate(0, 0, MoveSpeed * Time.deltaTime);
                    // The last drop frame can overshoot slightly past 1, and its position is the
                    // one recorded.
                    if (_t >= 1f)
                    {
                        state = PotionState.Stay;
                        _collectedPos = transform.position;
                    }
                    break;
                case PotionState.Stay:
                    if (timer >= DropTime + StayTime)
                    {
                        state = PotionState.Collect;
                    }
                    break;
                case PotionState.Collect:
                    // Time since the collect phase began, as a fraction. With the default times
                    // and timer 1.45, _p = (1.45 - 0.8 - 0.4) / 0.5 = 0.5. Vector3.Lerp clamps _p
                    // above 1 to the end point.
                    float _p = (timer - DropTime - StayTime) / CollectTime;
                    // The end point is re-read every frame, so the potion homes in on a moving
                    // target.
                    transform.position = Vector3.Lerp(_collectedPos, Target.transform.HigherPosition(1.2f), _p);
                    if (_p >= 1f)
                    {
                        state = PotionState.Finish;
                        // Spawns the effect, applies the heal, then despawns itself. Finish is set
                        // first, so a later Update on a still-active instance does nothing more.
                        Pool.SpawnEffect(CollectEffect, transform.HigherPosition(1.2f));
                        Target.characterHealth.CauseRecover();
                        Pool.DespawnEffect(gameObject);
                    }
                    break;
                case PotionState.Finish:
                    break;
            }
        }

        [LuaHotfix]
        public static void Spawn(CharacterCom droper, CharacterCom target)
        {
            // Spawns at the dropper's position with a random rotation about Y.
            GameObject p = Pool.SpawnEffect((GameObject)Singleton<GameObjectManager>.Ins.PotionHpPrefab, droper.transform.position, Quaternion.Euler(0, Random.Range(0f, 360f), 0));
            PotionHp s = p.GetComponent<PotionHp>();
            s.Target = target;
        }
    }
}
