/*
 * Moves the object in local space at Speed units per second until TotalTime seconds have passed;
 * disabling resets the clock.
 */
using UnityEngine;

public class MoveLocal : MonoBehaviour {
    public Vector3 Speed;
    public float TotalTime;
    private float usedTime = 0;

    void OnDisable()
    {
        usedTime = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (usedTime < TotalTime)
        {
            transform.localPosition += Speed * Time.deltaTime;
            usedTime += Time.deltaTime;
        }
	}
}
