/*
 * Positions the character display camera and swaps the backdrop texture on BK by index.
 */
using UnityEngine;
using XPlugin.Update;
using GameClient;
using Game;

namespace UI
{
    public class CharacterShow : MonoBehaviour
    {
        public Camera characterCamera; //展示架相机
        public Transform characterPos;
        public MeshRenderer BK;
        public Texture2D[] textures;

        private Vector3 iniPos = new Vector3(0, 2.2f, 14); //展示架相机的初始位置

        public void IniCameraPos()
        {
            characterCamera.transform.localPosition = iniPos;
        }

        //设置展示架相机的位置
        public void SetCameraPos(Vector3 _pos)
        {
            characterCamera.transform.localPosition = _pos;
        }

        public void SetBK(int index)
        {
            // Out-of-range indices clamp to the ends: with three textures, 5 shows the last and -1
            // the first. An empty array leaves the texture unchanged.
            if (textures.Length == 0) return;
            BK.material.mainTexture = textures[Mathf.Clamp(index, 0, textures.Length - 1)];
        }
    }
}
