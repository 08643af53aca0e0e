/*
 * Keeps one reusable tutorial trigger. Show loads it on first use, or else moves and reactivates
 * the existing one. The player entering it invokes the stored action.
 */
using UnityEngine;
using System;

namespace Game
{
	public class TutorialTrigger : MonoBehaviour
    {
        public static TutorialTrigger ins;
        public Action action;
        void Awake()
        {
            ins = this;
        }
        void OnTriggerEnter(Collider collider)
        {
            if (collider.CompareTag(LayerManager.ins.playerTag))
            {
                // Runs on every player entry. Hide does not clear the action.
                action();
            }
        }
        public static void Show(Vector3 pos, Vector3 euler,Action action)
        {
            if(ins==null)
            {
                GameObjectUtility.LoadAndIns("TutorialTrigger", pos, Quaternion.Euler(euler));
            }
            else
            {
                ins.gameObject.SetActive(true);
                ins.transform.position = pos;
                ins.transform.eulerAngles = euler;
            }
            // On first use, this depends on the loaded instance's Awake having set ins during
            // instantiation.
            ins.action = action;
        }

        public static void Hide()
        {
            ins.gameObject.SetActive(false);
        }
    }	
}
