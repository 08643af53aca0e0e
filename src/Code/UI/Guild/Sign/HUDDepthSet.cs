/*
 * Gives the listed sprites consecutive depths, starting at a static counter shared by all
 * instances, then advances the counter. For example, two instances with three sprites each get
 * depths 0–2 and 3–5.
 */
using UnityEngine;

namespace UI
{
	public class HUDDepthSet : MonoBehaviour
	{
		public static int front = 0;

		public UISprite[] sprites;

		private void Start()
		{
			for (int i = 0; i < this.sprites.Length; i++)
			{
				if (this.sprites[i] != null)
				{
					this.sprites[i].depth = i + HUDDepthSet.front;
				}
			}
			HUDDepthSet.front += this.sprites.Length;
		}

		[ContextMenu("AddSprites")]
		private void AddSprites()
		{
			this.sprites = base.gameObject.GetComponentsInChildren<UISprite>();
		}
	}
}
