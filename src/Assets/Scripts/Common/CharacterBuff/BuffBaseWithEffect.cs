/*
 * Single-instance timed buff that carries one effect. Restarting despawns the old effect before
 * spawning the new one, and Stop despawns it.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 带特效的buff：生效时挂上特效，停止时回收
    /// </summary>
    public class BuffBaseWithEffect : BuffBase
    {
        protected GameObject effectObject;

        public void Start(float time, string effect)
        {
            // Without this, restarting a running buff would leave the previous effect attached to
            // the character.
            DespawnEffect(effectObject);
            Start(time);
            effectObject = SpawnEffect(effect);
        }

        public override void Stop()
        {
            base.Stop();
            DespawnEffect(effectObject);
            effectObject = null;
        }
    }
}
