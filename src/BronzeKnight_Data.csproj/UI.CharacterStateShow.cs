/*
 * Renders characterShow's camera into a RenderTexture sized to showUITexture and displays that
 * texture in the UI. The camera is active only while this component is enabled.
 */
using UnityEngine;
using XLua;

namespace UI
{
    /// <summary>
    /// 角色预览图
    /// </summary>
    public class CharacterStateShow : MonoBehaviour
    {
        public CharacterShow characterShow;
        public UITexture showUITexture;
        private RenderTexture characterTexture;

        /// <summary>
        /// Unity calls OnEnable before Start, so this flag keeps the first OnEnable from enabling
        /// the camera before its target texture exists.
        /// </summary>
        private bool isInited;

        [LuaCallCSharp]
        void Start()
        {
            this.characterTexture = CreateTexture((int)showUITexture.width, (int)showUITexture.height);
            this.characterShow.characterCamera.targetTexture = this.characterTexture;
           
            this.showUITexture.mainTexture = this.characterTexture;

            this.characterShow.characterCamera.gameObject.SetActive(true);

            isInited = true;
        }
        [LuaCallCSharp]
        void OnEnable()
        {
            if (isInited)
            {
                this.characterShow.characterCamera.gameObject.SetActive(true);
            }
        }
        [LuaCallCSharp]
        void OnDisable()
        {
            this.characterShow.characterCamera.gameObject.SetActive(false);
        }

        [LuaCallCSharp]
        void Update()
        {
         


        }

        /// <summary>
        /// 创建纹理
        /// </summary>
        private RenderTexture CreateTexture(int width, int height)
        {
            //判断是否支持此格式的目标纹理
            RenderTextureFormat format = RenderTextureFormat.RGB565;
            // RGB565 is preferred and the platform default format is the fallback when it is
            // unsupported; the texture is created with a 24-bit depth buffer.
            if (!SystemInfo.SupportsRenderTextureFormat(format))
            {
                format = RenderTextureFormat.Default;
            }
            //创建目标纹理
            RenderTexture texture = new RenderTexture(width, height, 24, format);
            return texture;
        }
    }
}
