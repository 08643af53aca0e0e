/*
 * Points the object along its frame-to-frame movement and then applies a fixed Offset rotation
 * plus a roll about local z that builds up with distance moved. The roll builds for TotalTime
 * seconds and is then held. OnEnable records the starting position and rotation, and OnDisable
 * restores that rotation and clears the timer and roll. Awake turns the component off when a Move
 * or MoveByCurve component sits on the same object.
 */
using Game;
using UnityEngine;

public class RotateByMovement : MonoBehaviour
{
    public Vector3 Offset;

    public float ZRotateSpeed;

    public float TotalTime;

    private Vector3 prePosition;

    private float usedTime;

    private Quaternion oriRotation;

    private float zRotated;

    private void Awake()
    {
        if (GetComponent<Move>() != null || GetComponent<MoveByCurve>() != null)
        {
            enabled = false;
            Debug.Log("RotateByMovement can't exist with Move series scripts in a same Gameobject.");
        }
    }

    private void OnEnable()
    {
        prePosition = transform.position;
        oriRotation = transform.rotation;
    }

    private void OnDisable()
    {
        usedTime = 0;
        transform.rotation = oriRotation;
        zRotated = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 vector = transform.position - prePosition;
        // With no movement there is no direction to face, so the rotation from the last frame is
        // kept.
        if (vector == Vector3.zero)
            return;

        // The rotation is rebuilt from the move direction every frame, so the Offset and roll
        // below are applied fresh and do not pile onto last frame's result.
        transform.rotation = Quaternion.LookRotation(vector);

        if (usedTime < TotalTime)
        {
            usedTime += Time.deltaTime;
            Vector3 vector2 = Offset;
            // The roll grows by ZRotateSpeed times the distance moved times deltaTime, for example
            // 100 * 0.5 * 0.02 = 1 degree. The z of the rotation applied this frame is Offset.z
            // plus that new total.
            vector2.z += zRotated += ZRotateSpeed * vector.magnitude * Time.deltaTime;
            transform.Rotate(vector2, Space.Self);
        }
        else
        {
            transform.Rotate(Offset + new Vector3(0, 0, zRotated), Space.Self);
        }

        // A single subtraction keeps the stored roll near the 0 to 360 range.
        if (zRotated >= 360)
            zRotated -= 360;

        prePosition = transform.position;
    }
}
