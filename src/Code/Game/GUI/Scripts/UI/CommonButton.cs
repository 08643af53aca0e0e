/*
 * Switches an NGUI button's sprite and label colours between normal, pressed and disabled looks.
 * Init records the starting sprite name and label effect as the normal look. It runs lazily from
 * Awake or from the IsEnable setter, whichever comes first, so IsEnable can be set before Awake
 * has run. OnPress changes only the sprite, and it is ignored while the button is disabled.
 */
using UnityEngine;
namespace UI
{
    public class CommonButton : MonoBehaviour
    {
        public UISprite sprButton;
        public UILabel labButton;
        public UILabel.Effect initEffect = UILabel.Effect.Outline;

        public BoxCollider boxButton;

        private Color32 normalColor = Color.white;
        private Color32 normalEffectColor = new Color32(0, 0, 0, 130);

        private Color32 disableColor = Color.white;
        private Color32 disableEffectColor = new Color32(0, 0, 0, 100);

        /// <summary>
        /// This is the default normal sprite name; Init replaces it with the sprite's current name
        /// when a UISprite is found.
        /// </summary>
        private string normal = "Frame_BG_Rectangle_Blue";
        private string pressed = "Frame_BG_Rectangle_Dark";
        private string disabled = "Frame_BG_Rectangle_Gray";

        private bool isEnable = true;

        private bool isInit;

        void Awake()
        {
            if (!isInit)
                Init();
        }

        private void Init()
        {
            isInit = true;

            if (sprButton == null)
                sprButton = GetComponent<UISprite>();
            if (sprButton != null)
                normal = sprButton.spriteName;
            if (labButton == null)
                labButton = GetComponentInChildren<UILabel>();

            if (labButton != null)
            {
                normalEffectColor = labButton.effectColor;
                initEffect = labButton.effectStyle;
            }
                
        }

        public bool IsEnable 
        {
            get { return isEnable; }
            // Enabling restores the recorded normal sprite, colours and effect. Disabling applies
            // the gray sprite and a dimmer effect colour. sprButton must be non-null here, while
            // the label is optional.
            set
            {
                if (!isInit)
                    Init();

                isEnable = value;
                if (isEnable)
                {
                    sprButton.spriteName = normal;

                    if (labButton != null)
                    {
                        labButton.color = normalColor;
                        labButton.effectColor = normalEffectColor;
                        labButton.effectStyle = initEffect;
                    }
                    
                }
                else
                {
                    sprButton.spriteName = disabled;

                    if (labButton != null)
                    {
                        labButton.color = disableColor;
                        labButton.effectColor = disableEffectColor;
                        // An eight-direction outline is reduced to a plain outline while the
                        // button is disabled, and other effects are kept. Enabling restores
                        // initEffect.
                        if (initEffect == UILabel.Effect.Outline8)
                            labButton.effectStyle = UILabel.Effect.Outline;
                    }
                }
                   
            }
        }

        /// <summary>
        /// NGUI calls this with true on press and false on release, and a release puts the normal
        /// sprite back.
        /// </summary>
        void OnPress(bool isPressed)
        {   
            if (!IsEnable)
                return;

            if (isPressed)
            {
                sprButton.spriteName = pressed;
            }
            else
            {
                sprButton.spriteName = normal;
            }
        }
    }
}
