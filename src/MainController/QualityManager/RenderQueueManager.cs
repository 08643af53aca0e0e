/*
 * Pushes each item's render-queue number onto its material when the component is validated or run
 * from the context menu.
 */
using UnityEngine;

namespace UI
{
[System.Serializable]
public class RenderQueueItem
{
	public Material material;
	public int renderQueue;
}

public class RenderQueueManager:MonoBehaviour
{
	public RenderQueueItem[] Items=null;
	
	[ContextMenu("Update RenderQueue")]
	void OnValidate()
	{
		for(int i=0;i<Items.Length;i++)
		{
			Items[i].material.renderQueue=Items[i].renderQueue;
		}
	}
}
}
