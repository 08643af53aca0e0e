/*
 * Component with empty Start and OnDisable handlers and no behaviour of its own.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;

    public class ShowLogo : MonoBehaviour
    {
        private void Start()
        {
        }

        private void OnDisable()
        {
        }
    }
}
