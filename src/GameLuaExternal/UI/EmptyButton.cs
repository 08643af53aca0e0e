/*
 * Gives an object a click handler that does nothing.
 */
namespace UI
{
    using UnityEngine;
    using XLua;

    public class EmptyButton : MonoBehaviour
    {
        private void OnClick()
        {
        }
    }
}
