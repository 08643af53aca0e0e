/*
 * Rating-up effect object. When OnEffectOver is called, it refreshes the character board, opens
 * the rating-up dialog, resumes held help UI and hides itself. Disabling it also forces the object
 * inactive.
 */
using UI;
using UnityEngine;

namespace UI
{
    public class HeroRatingUpEffect : MonoBehaviour {
        void OnDisable()
        {
            if (this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(false);
            }
        }
        public void OnEffectOver()
        {
            CharacterBoard.instance.DataUpdate();
            DialogRootController.instance.ShowDialog(DialogType.RatingUp);
            HelpRootController.instance.ResumeHoldUI();
            this.gameObject.SetActive(false);
        }
    }
}
