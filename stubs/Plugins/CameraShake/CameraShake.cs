// Stand-in for Thinksquirrel's Camera Shake (ThinksquirrelSoftware.Utilities): shakes the cameras' transforms and puts them back.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        static readonly List<CameraShake> instances = new List<CameraShake>();

        Vector3 restPosition;
        Quaternion restRotation;
        Coroutine shaking;

        void OnEnable()
        {
            instances.Add(this);
        }

        void OnDisable()
        {
            instances.Remove(this);
            if (shaking != null)
            {
                StopCoroutine(shaking);
                EndShake();
            }
        }

        // Shakes every camera that has a CameraShake (the main camera gets one on first use).
        public static void Shake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, float guiShakeModifier, bool multiplyByTimeScale, Action callback)
        {
            if (instances.Count == 0 && Camera.main != null)
                Camera.main.gameObject.AddComponent<CameraShake>();
            if (instances.Count == 0)
            {
                if (callback != null) callback();
                return;
            }
            foreach (CameraShake shake in instances.ToArray())
            {
                if (shake.shaking != null)
                {
                    shake.StopCoroutine(shake.shaking);
                    shake.EndShake();
                }
                shake.restPosition = shake.transform.localPosition;
                shake.restRotation = shake.transform.localRotation;
                shake.shaking = shake.StartCoroutine(shake.DoShake(numberOfShakes, shakeAmount, rotationAmount, distance, speed, decay, multiplyByTimeScale, callback));
                callback = null;
            }
        }

        /// <summary>
        /// guiShakeModifier is not passed on to the coroutine, so this stub moves only the camera
        /// transforms, while the Thinksquirrel asset also uses that value to shake the GUI.
        /// </summary>
        IEnumerator DoShake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, bool multiplyByTimeScale, Action callback)
        {
            float amplitude = 1f;
            for (int i = 0; i < numberOfShakes && amplitude > 0f; i++)
            {
                Vector3 offset = Vector3.Scale(Random.insideUnitSphere, shakeAmount) * distance * amplitude;
                Vector3 angles = Vector3.Scale(Random.insideUnitSphere, rotationAmount) * amplitude;
                float progress = 0f;
                while (progress < 1f)
                {
                    progress = Mathf.Min(1f, progress + speed * (multiplyByTimeScale ? Time.deltaTime : Time.unscaledDeltaTime));
                    float k = Mathf.Sin(progress * Mathf.PI);
                    transform.localPosition = restPosition + offset * k;
                    transform.localRotation = restRotation * Quaternion.Euler(angles * k);
                    yield return null;
                }
                amplitude -= decay;
            }
            EndShake();
            if (callback != null) callback();
        }

        void EndShake()
        {
            transform.localPosition = restPosition;
            transform.localRotation = restRotation;
            shaking = null;
        }
    }
}
