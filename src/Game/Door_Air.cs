/*
 * Fades the door's material color toward a target each frame: Open targets black, and Close
 * targets the color read at Start.
 */
using UnityEngine;
using GameClient;

namespace Game
{
	public class Door_Air : Door {

		Color originColor;
		Color targetColor;

		void Start () 
		{
			originColor = GetComponent<Renderer> ().material.color;
			targetColor = originColor;
		}

		void Update () {
			// Moves 10% of the remaining gap per frame, so the fade speed follows the frame rate.
			GetComponent<Renderer> ().material.color = Color.Lerp (GetComponent<Renderer> ().material.color, targetColor, 0.1f);
		}

		public override void Open()
		{
			targetColor = Color.black;
		}

		public override void Close()
		{
			targetColor = originColor;
		}
	}
}
