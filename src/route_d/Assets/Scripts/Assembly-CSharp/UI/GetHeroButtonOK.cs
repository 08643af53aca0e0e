/*
 * Forwards a click on this OK button to the active hero popup.
 */
using UnityEngine;

namespace UI
{
    public class GetHeroButtonOK : MonoBehaviour
    {
        void OnClick()
        {
            GetHeroBoard.instance.GetHeroButtonOK();
        }
    }
}
