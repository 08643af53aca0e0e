/*
 * Animates a shockwave radius. Explore or StartAnim sets the curve, center, duration and
 * multiplier, then enables Update. Update samples the curve at the clamped elapsed fraction on
 * scaled time and scales it by rangeMulti. When the duration ends it resets range to zero and
 * disables itself.
 */
using UnityEngine;

/// <summary>
/// 相机屏幕冲击波效果：从 center(视口坐标)向外扩散，半径按曲线随时间变化
/// </summary>
public class OBROBEXScreenExplore : MonoBehaviour
{
    public static OBROBEXScreenExplore ins;

    public Vector2 center = new Vector2(0.5f, 0.5f);

    /// <summary>
    /// 当前冲击波半径(视口比例)
    /// </summary>
    public float range;

    private AnimationCurve curve;
    private float time;
    private float timer;
    private float rangeMulti = 1f;

    void Awake()
    {
        ins = this;
        enabled = false;
    }

    /// <summary>
    /// A no-op when no instance exists.
    /// </summary>
    public static void Explore(AnimationCurve curve, Vector2 center, float time, float rangeMulti)
    {
        if (ins != null)
        {
            ins.StartAnim(curve, center, time, rangeMulti);
        }
    }

    public void StartAnim(AnimationCurve curve, Vector2 center, float time, float rangeMulti)
    {
        this.curve = curve;
        this.center = center;
        this.time = time;
        this.rangeMulti = rangeMulti;
        timer = 0f;
        range = 0f;
        enabled = true;
    }

    void Update()
    {
        timer += Time.deltaTime;
        // With time 1, timer 0.25 and rangeMulti 2, range is curve(0.25) × 2.
        range = curve.Evaluate(Mathf.Clamp01(timer / time)) * rangeMulti;
        if (timer >= time)
        {
            // The final frame forces range to 0 rather than to the curve's end value.
            range = 0f;
            enabled = false;
        }
    }
}
