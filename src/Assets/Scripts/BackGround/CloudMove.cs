/*
 * Moves the object from StartPos toward EndPos over LoopTime unscaled seconds, then jumps back to
 * the start and repeats; a negative Direction runs the loop in reverse.
 */
using UnityEngine;

/// <summary>
/// 云移动脚本
/// </summary>
public class CloudMove : MonoBehaviour {

    public Vector3 StartPos;
    public Vector3 EndPos;
    [Range(0,1)]
    public float Pos;

    public float LoopTime;

    [Range(-1, 1)]
    public int Direction = 1;

    void Update()
    {
        if (LoopTime <= 0)
        {
            return;
        }
        Pos += Direction / LoopTime * Time.unscaledDeltaTime;
        if (Direction > 0 && Pos > 1)
        {
            // Wraps past the end and keeps the fraction, e.g. 1.3 becomes 0.3.
            Pos -= (int)Pos;
        }
        else if (Direction < 0 && Pos < 0)
        {
            Pos -= (int)Pos;
            Pos = 1 + Pos;

        }
        transform.localPosition = Vector3.Lerp(StartPos, EndPos, Pos);
    }
}
