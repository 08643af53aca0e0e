/*
 * Animates localScale from Scale0 toward Scale1 over TotalTime. Each axis is Scale0 + (Scale1 -
 * Scale0) * curve(t / TotalTime), using its own curve. Once the time is up, the value at curve(1)
 * is held. OnDisable puts the scale back to Scale0 and resets the timer.
 */
using UnityEngine;

public class ScaleAni : MonoBehaviour
{
    public Vector3 Scale0;
    public Vector3 Scale1;

    public AnimationCurve xCurve;
    public AnimationCurve yCurve;
    public AnimationCurve zCurve;

    public float TotalTime;

    private float usedTime;

    // Use this for initialization
    void Start()
    {
        transform.localScale = Scale0;
    }

    void OnDisable()
    {
        transform.localScale = Scale0;
        usedTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (usedTime < TotalTime)
        {
            // The curves are read before the time advances, so the first frame uses t = 0. For
            // example, with Scale0.x = 1, Scale1.x = 3 and a curve value of 0.5, x becomes 2.
            transform.localScale = new Vector3(Scale0.x + (Scale1.x - Scale0.x) * xCurve.Evaluate(usedTime / TotalTime),
                Scale0.y + (Scale1.y - Scale0.y) * yCurve.Evaluate(usedTime / TotalTime),
                Scale0.z + (Scale1.z - Scale0.z) * zCurve.Evaluate(usedTime / TotalTime));
            usedTime += Time.deltaTime;
        }
        else
        {
            // Past TotalTime this end value is written again every frame.
            transform.localScale = new Vector3(Scale0.x + (Scale1.x - Scale0.x) * xCurve.Evaluate(1), 
                Scale0.y + (Scale1.y - Scale0.y) * yCurve.Evaluate(1), 
                Scale0.z + (Scale1.z - Scale0.z) * zCurve.Evaluate(1));
        }
    }
}
