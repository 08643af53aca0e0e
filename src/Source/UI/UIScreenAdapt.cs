/*
 * Defines serializable screen settings: UIScreenData pairs a min and max value with a scale
 * vector, and UIScreenAdapt exposes a threshold and scale factor as inspector fields.
 */
using UnityEngine;
namespace UI
{
    [System.Serializable]
    public class UIScreenData
    {
        public float screenMin;
        public float screenMax;
        public Vector3 scale;
    }

    public class UIScreenAdapt: MonoBehaviour {
        public float ScreenThreshold = 0.74f;
        public float ScaleValue = 1.1f; // 缩放倍数
        private float currentRes;

        void Awake()
        {
        }

        void Start()
        {
        }
    
        
    }
}
