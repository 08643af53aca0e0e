/*
 * Forwards clicks to MailDialog.instance, set when that dialog awakes.
 */
namespace UI
{
    using UnityEngine;

    public class MailButton : MonoBehaviour
    {
        private void OnClick()
        {
            MailDialog.instance.MailButton();
        }
    }
}
