/*
 * Drives a float material property over TotalTime seconds by sampling RimCurve at
 * elapsed/TotalTime. Each enable starts again from the curve's value at 0.
 */
using UnityEngine;

public class RimAniCurve : MonoBehaviour
{

    public string AlphaParaName = "_AllPower";
    public Renderer Renderer;
    public AnimationCurve RimCurve;
    public float TotalTime;

    float usedTime = 0;
    // Use this for initialization
    void OnEnable()
    {
        usedTime = 0;
        if (!Renderer)
        {
            Renderer = GetComponent<Renderer>();
        }
        // Reading Renderer.material gives this renderer its own material copy, so shared materials
        // are left alone.
        Renderer.material.SetFloat(AlphaParaName, RimCurve.Evaluate(0));
    }

    // Update is called once per frame
    void Update()
    {
        if (usedTime < TotalTime)
        {
            usedTime += Time.deltaTime;
            Renderer.material.SetFloat(AlphaParaName, RimCurve.Evaluate(usedTime / TotalTime));
        }

    }

    /// <summary>
    /// Only the duration changes; elapsed time is kept, so a longer time resumes from the current
    /// point in time.
    /// </summary>
    void StartFade(float time)
    {
        TotalTime = time;
    }
}
