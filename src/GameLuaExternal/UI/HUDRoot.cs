/*
 * Keeps the HUD root in a static instance and shows or hides the HUD by toggling its direct
 * children; ClearHUD and HideHUD both deactivate them.
 */
namespace UI
{
    using UnityEngine;
    using XLua;

    public class HUDRoot : MonoBehaviour
    {
        public static HUDRoot instance;

        private void Awake()
        {
            instance = this;
        }

        public void ClearHUD()
        {
            // Only direct children are touched; the root itself and deeper descendants keep their
            // own active flags.
            foreach (Transform transform in base.transform)
            {
                transform.gameObject.SetActive(false);
            }
        }

        public void HideHUD()
        {
            foreach (Transform transform in base.transform)
            {
                transform.gameObject.SetActive(false);
            }
        }

        public void ShowHUD()
        {
            foreach (Transform transform in base.transform)
            {
                transform.gameObject.SetActive(true);
            }
        }
    }
}
