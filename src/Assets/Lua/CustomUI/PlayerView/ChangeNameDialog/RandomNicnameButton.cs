/*
 * Asks the open rename dialog for a new random name.
 */
using UnityEngine;
using GameClient;
using UI;

namespace UI
{
    public class RandomNicnameButton : MonoBehaviour
    {
        void OnClick()
        {
            ChangeNameDialog.instance.SetRandomName();
        }
    }
}
