/*
 * Scrolls a texture on this object's renderer by adding speed times frame time to an offset every
 * frame; at speedX 0.5, the x offset reaches 1.0 after two seconds.
 */
using UnityEngine;
namespace UI
{
    public class UVMove : MonoBehaviour
    {
        public float speedX = 0.5f;
        public float speedY;
        private float timeWentX;
        private float timeWentY;
        public string TexName = "_MainTex";
        public bool sharedMaterial = true;
        void Update()
        {
            timeWentY = timeWentY + speedY * Time.deltaTime;
            timeWentX = timeWentX + speedX * Time.deltaTime;
            // Changing the shared material affects every renderer that uses it; Renderer.material
            // gives this renderer its own instance.
            if (sharedMaterial)
                GetComponent<Renderer>().sharedMaterial.SetTextureOffset(TexName, new Vector2(timeWentX, timeWentY));
            else
                GetComponent<Renderer>().material.SetTextureOffset(TexName, new Vector2(timeWentX, timeWentY));
        }


    }

}
