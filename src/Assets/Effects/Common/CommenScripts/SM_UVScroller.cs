/*
 * Scrolls the _MainTex offset of one material on this renderer by speedX and speedY units per
 * second.
 */
using UnityEngine;

public class SM_UVScroller : MonoBehaviour
{
    public float speedX;
    public float speedY = 0.5F;
    private float timeWentX;
    private float timeWentY;
    public int targetMaterialSlot;

    void Update()
    {
        // The offsets keep growing and are never wrapped back.
        timeWentY += Time.deltaTime * speedY;
        timeWentX += Time.deltaTime * speedX;
        GetComponent<Renderer>().materials[targetMaterialSlot].SetTextureOffset(
            "_MainTex",
            new Vector2(timeWentX, timeWentY));
    }
}
