/*
 * Holds a UIRoot reference set in the inspector; Awake does nothing.
 */
using UnityEngine;

namespace UI
{
    public class AdjustScalingStyle : MonoBehaviour
    {
        public UIRoot UIRoot;

        void Awake()
        {
        }
    }
}
