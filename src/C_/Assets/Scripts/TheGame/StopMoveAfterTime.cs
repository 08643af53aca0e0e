/*
 * Each time it is enabled, turns the Move component on and switches it off after time seconds.
 */
using UnityEngine;

public class StopMoveAfterTime : MonoBehaviour
{
    public Move move;
    public float time = 1f;
    private float t;
    void OnEnable()
    {
        t = 0;
        move.enabled = true;
    }
    void Update()
    {
        // The count runs only while move is enabled. If move is disabled from elsewhere, the count
        // pauses.
        if (move.enabled)
        {
            t += Time.deltaTime;
            if (t >= time)
            {
                move.enabled = false;
            }
        }
    }
}
