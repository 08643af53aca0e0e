/*
 * Shows a 3D hero model inside a UI texture. Start creates a 975x1080 render texture, makes the
 * shared portrait camera draw into it and assigns it to the UITexture. ShowHero loads the hero
 * prefab under the portrait anchor. OnDisable turns the camera off and destroys the model, and
 * OnEnable rebuilds the model for the remembered hero. ShowHero returns early while the object is
 * inactive, so ShowSingleHero on a hidden panel only stores the hero until the next enable.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class PortraitStateShow : MonoBehaviour
    {
        public UITexture showUITexture; // 3D立绘ui
        public RenderTexture protraitTexture; // 3D立绘texture

        private bool isInited = false;

        private GameObject iCharacter;
        private Game.CharacterUIShow iCharacterUIShow;
        private HeroData heroData;

        void OnEnable()
        {
            if (this.heroData != null)
            {
                this.ShowSingleHero(this.heroData);
            }
            // Unity runs Start only once, so every later enable calls it directly to get a new
            // texture and turn the camera back on.
            if (isInited)
            {
                this.Start();
            }
        }

        void OnDisable()
        {
            BackgroundRoot.instance.portraitShow.portraitCamera.gameObject.SetActive(false);
            if (this.iCharacter != null)
            {
                GameObject.Destroy(iCharacter);
            }
            this.iCharacter = null;
        }

        void Start()
        {
            if (this.protraitTexture != null)
            {
                // Frees the previous texture's GPU memory before it is replaced, so repeated
                // enables do not keep old textures allocated.
                this.protraitTexture.Release();
            }

            this.protraitTexture = CreateTexture(975, 1080);
            BackgroundRoot.instance.portraitShow.portraitCamera.targetTexture = this.protraitTexture;
            this.showUITexture.mainTexture = this.protraitTexture;

            BackgroundRoot.instance.portraitShow.portraitCamera.gameObject.SetActive(true);

            isInited = true;
        }

        void Update()
        {
        }

        /// <summary>
        /// 创建渲染纹理
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private RenderTexture CreateTexture(int width, int height)
        {
            RenderTextureFormat textureFormat = RenderTextureFormat.Default;
            if (!SystemInfo.SupportsRenderTextureFormat(textureFormat))
            {
                textureFormat = RenderTextureFormat.Default;
            }

            // The 24 is the depth buffer size in bits, which the camera needs to sort the 3D model
            // correctly.
            RenderTexture temp = new RenderTexture(width, height, 24, textureFormat);

            return temp;
        }

        public void ShowSingleHero(HeroData _data)
        {
            // Any existing model is destroyed, even when the hero is the same one, so ShowHero
            // always builds a fresh instance.
            if (this.iCharacter != null)
            {
                if (heroData == _data)
                {
                    GameObject.Destroy(iCharacter);
                    this.iCharacter = null;
                }
                else
                {
                    GameObject.Destroy(iCharacter);
                    this.iCharacter = null;
                }
            }
            heroData = _data;
            ShowHero();
        }

        public void ShowNoHero()
        {
            GameObject.Destroy(iCharacter);
            this.iCharacter = null;
        }

        /// <summary>
        /// 展示心灵面板英雄
        /// </summary>
        public void ShowHero()
        {
            // Resets the anchor's rotation before the new model is attached, so the model starts
            // in its default pose.
            BackgroundRoot.instance.portraitShow.portraitPos.localEulerAngles = Vector3.zero;

            if (!this.gameObject.activeInHierarchy)// that means ui is hidden
            {
                return;
            }
            // Returns null when the prefab cannot be loaded; that case is logged and no model is
            // shown.
            this.iCharacterUIShow = Game.UIInterface.ShowUIHero(heroData.Prefab);//资源加载
            if (iCharacterUIShow == null)
            {
                Debug.LogError("*****"+heroData.Prefab+" is null !*****");
                return;
            }

            this.iCharacter = this.iCharacterUIShow.gameObject;
            // Parenting to the anchor puts the model in front of the portrait camera; its rotation
            // and offset come from the model's own story settings.
            this.iCharacter.transform.parent = BackgroundRoot.instance.portraitShow.portraitPos.transform;
            this.iCharacter.transform.localEulerAngles = this.iCharacterUIShow.storyRotate;
            this.iCharacter.transform.localPosition = iCharacterUIShow.storyOffset;
            this.iCharacter.transform.localScale = new Vector3(1, 1, 1);
            // Moves the camera to a fixed spot relative to its parent, so every hero is framed
            // from the same position.
            BackgroundRoot.instance.portraitShow.portraitCamera.transform.localPosition = new Vector3(0f, 2.2f, 14f);
        }
    }
}
