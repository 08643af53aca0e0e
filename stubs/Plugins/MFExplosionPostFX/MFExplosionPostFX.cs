// Stand-in for the MFExplosionPostFX camera post effect: keeps each explosion wave for its life; draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MFExplosionPostFX : MonoBehaviour
{
    [Serializable]
    public struct S_WaveParams
    {
        public float stnarDefaultValue;
        public float life;
        public float thickness;
        public float speed;
        public float intensity;
        public float max_stn;

        public S_WaveParams(float stnarDefaultValue, float life, float thickness, float speed, float intensity, float max_stn)
        {
            this.stnarDefaultValue = stnarDefaultValue;
            this.life = life;
            this.thickness = thickness;
            this.speed = speed;
            this.intensity = intensity;
            this.max_stn = max_stn;
        }
    }

    class Wave
    {
        public Vector2 center;
        public S_WaveParams param;
        public float age;
    }

    public static MFExplosionPostFX ins;

    readonly List<Wave> waves = new List<Wave>();

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        if (ins == this) ins = null;
    }

    // center: the wave's origin in viewport coordinates
    public void EmitGrenadeExplosionWave(Vector2 center, S_WaveParams param)
    {
        waves.Add(new Wave { center = center, param = param });
    }

    // the centres of the waves still spreading, in viewport coordinates
    public Vector2[] waveCenters
    {
        get { return waves.ConvertAll(w => w.center).ToArray(); }
    }

    void Update()
    {
        foreach (Wave wave in waves) wave.age += Time.deltaTime;
        waves.RemoveAll(w => w.age >= w.param.life);
    }
}
