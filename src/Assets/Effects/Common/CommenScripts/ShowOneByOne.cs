/*
 * Spawns Effect from the pool Num times at this object's position and rotation, spaced evenly
 * across TotalTime. Start works out the spacing, and OnEnable restarts the count.
 */
using UnityEngine;
using Game;

public class ShowOneByOne : MonoBehaviour
{
    public float TotalTime;
    public int Num;
    public GameObject Effect;

    private float usedTime;

    private float interval;

    private int addedCount = 1;

    // Use this for initialization
    void Start()
    {
        interval = TotalTime / Num;
    }

    void OnEnable()
    {
        usedTime = 0;
        addedCount = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (addedCount > Num)
            return;

        usedTime += Time.deltaTime;

        // The k-th spawn happens once usedTime reaches k * interval; for example, TotalTime 1 and
        // Num 4 give 0.25, 0.5, 0.75 and 1. At most one effect spawns per frame.
        if (usedTime >= interval * addedCount)
        {
            Pool.SpawnEffect(Effect, transform.position, transform.rotation);
            addedCount++;
        }
    }
}
