/*
 * Emits a screen-space explosion wave through the post-effect singleton at this object's viewport
 * position, either each time the owning skill spawns or, when atEnable is set, whenever the object
 * is enabled.
 */
using UnityEngine;

namespace Game
{
    public class MFExplosion : SkillBaseAssist
    {
        [SerializeField]
        bool atEnable = false;

        [SerializeField]
        private MFExplosionPostFX.S_WaveParams param = new MFExplosionPostFX.S_WaveParams(stnarDefaultValue: 0.3f, life: 1.4f, thickness: 20, speed: 1.50f, intensity: 1.0f, max_stn: 0);

        private void Awake()
        {
            // With no skill base, no spawn hook is installed and only the enable path can emit.
            if (skillBase == null)
            {
                return;
            }
            this.skillBase.doSkillSpawned += () =>
            {
                if (Camera.main == null)
                {
                    return;
                }

                // Converting to Vector2 drops the depth; x and y run from 0 to 1 across the
                // visible screen.
                Vector2 _pos = Camera.main.WorldToViewportPoint(transform.position);

                MFExplosionPostFX.ins.EmitGrenadeExplosionWave(_pos, param);
            };
        }

        private void OnEnable()
        {
            if (atEnable)
            {
                Vector2 _pos = Camera.main.WorldToViewportPoint(transform.position);

                MFExplosionPostFX.ins.EmitGrenadeExplosionWave(_pos, param);
            }
        }
    }
}
