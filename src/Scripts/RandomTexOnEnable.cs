/*
 * On enable, picks one TexInfo entry at random, weighted by RandRate. It applies that entry's
 * texture and color to the renderer's material under the given property names.
 */
using UnityEngine;
namespace Game
{
    public class RandomTexOnEnable : MonoBehaviour
    {
        [System.Serializable]
        public struct TexInfo
        {
            public Texture Tex;
            public Color Color;
            public int RandRate;
        }
        public TexInfo[] Texs;
        public Renderer renderer;
        public string TexNameID = "_MainTex";
        public string ColorNameID = "_Color";
        void OnEnable()
        {
            if (!renderer)
            {
                renderer = GetComponent<Renderer>();
            }
            int randRate = 0;
            foreach (var info in Texs)
            {
                randRate += info.RandRate;
            }
            // For example, rates 1 and 3 give a total of 4 and a roll from 0 to 3: a roll of 0
            // picks the first entry and 1 to 3 pick the second.
            randRate = UnityEngine.Random.Range(0, randRate);
            foreach (var info in Texs)
            {
                // Entries with rate 0 are never picked; if every rate is 0, the roll is 0 and
                // nothing is applied.
                if ((randRate -= info.RandRate) < 0)
                {
                    renderer.material.SetTexture(TexNameID, info.Tex);
                    renderer.material.SetColor(ColorNameID, info.Color);
                    break;
                }
            }
        }
    }
}
