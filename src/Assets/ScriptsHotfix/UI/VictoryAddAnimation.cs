/*
 * Starts the VictoryBoard add animation every time this object is enabled.
 */
using UnityEngine;

namespace UI
{
    public class VictoryAddAnimation : MonoBehaviour
    {
        void OnEnable()
        {
            VictoryBoard.instance.PlayAddAnimation();
        }
    }
}
