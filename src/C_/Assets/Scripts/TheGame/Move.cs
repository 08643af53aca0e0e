/*
 * Moves the object by Speed units per second every frame, in the space chosen by space.
 */
using UnityEngine;

/// <summary>
/// 按速度匀速移动(默认沿自身坐标系)
/// </summary>
public class Move : MonoBehaviour
{
    public Vector3 Speed = Vector3.forward;
    public Space space = Space.Self;

    void Update()
    {
        transform.Translate(Speed * Time.deltaTime, space);
    }
}
