/*
 * Moves the object around a closed loop of local-space points at constant speed, finishing one lap
 * in TotalTime seconds. Start works out each edge's length and direction, including the closing
 * edge from the last point back to the first, then snaps to the first point. Update moves along
 * the current edge and carries any overshoot onto the next edge.
 */
using UnityEngine;

public class MoveByPolygon : MonoBehaviour
{
	public Vector3[] Polygon;
	public float TotalTime;

	int nowIndex;
	float length;
	float[] progress;
	Vector3[] orient;

	float speed;
	float lengthMoved;
	// Use this for initialization
	void Start()
	{
		length = 0;
		progress = new float[Polygon.Length];
		orient = new Vector3[Polygon.Length];
		for (int i = 0; i < Polygon.Length; ++i)
		{
			int b = i + 1 >= Polygon.Length ? 0 : i + 1;
			progress[i] = (Polygon[b] - Polygon[i]).magnitude;
			orient[i] = (Polygon[b] - Polygon[i]).normalized;
			length += progress[i];
		}
		iOnEnable();
	}

	void iOnEnable()
	{
		nowIndex = 0;
		lengthMoved = 0;
		transform.localPosition = Polygon[0];
	}

	// Update is called once per frame
	void Update()
	{
		// This equals length * deltaTime / TotalTime; for example, a loop of length 10 with
		// TotalTime 2 at 0.02 s per frame moves 0.1 each frame.
		speed = length / (TotalTime / Time.deltaTime);
		transform.localPosition += orient[nowIndex] * speed;
		lengthMoved += speed;
		if (lengthMoved >= progress[nowIndex])
		{
			lengthMoved -= progress[nowIndex];
			if (++nowIndex >= progress.Length)
			{
				nowIndex = 0;
			}
			transform.localPosition = Polygon[nowIndex] + orient[nowIndex] * lengthMoved;
		}
	}
}
