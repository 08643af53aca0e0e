/*
 * Each time the object is enabled, gives it a random rotation made of whole-degree Euler angles
 * from 0 to 359 on each axis. IsLocal decides whether the rotation is local or world.
 */
using UnityEngine;

public class RandomStartRotation : MonoBehaviour {
    public bool IsLocal;
	// Use this for initialization
    void OnEnable()
    {
        Vector3 toQuat = new Vector3(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));
        if (IsLocal)
        {
            transform.localRotation = Quaternion.Euler(toQuat);
        }
        else
        {
            transform.rotation = Quaternion.Euler(toQuat);
        }

    }
	// Update is called once per frame
	void Update () {
	
	}
}
