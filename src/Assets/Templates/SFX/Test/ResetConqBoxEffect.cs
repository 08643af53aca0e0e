/*
 * When disabled, deactivates each listed object and turns emission back on for each listed
 * particle system.
 */
using UnityEngine;

public class ResetConqBoxEffect : MonoBehaviour
{
    public GameObject[] NeedDisable;
    public ParticleSystem[] NeedEnableEmitter;
    void OnDisable()
    {
        foreach (var go in NeedDisable)
        {
            go.SetActive(false);
        }
        foreach (var particle in NeedEnableEmitter)
        {
            particle.enableEmission = true;
        }
    }
}
