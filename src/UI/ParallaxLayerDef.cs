/*
 * Pairs a parallax layer with its speed, so both can be set in the Inspector.
 */
using System;
using UnityEngine;

namespace UI
{
    [Serializable]
    public class ParallaxLayerDef
    {
        public ParallaxLayer Layer;

        public float Speed;
    }
}
