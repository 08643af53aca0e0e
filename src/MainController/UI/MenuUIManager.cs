/*
 * Publishes the most recently awakened instance through a static field, and its other callbacks
 * are empty.
 */
using UnityEngine;

namespace UI
{
    public class MenuUIManager : MonoBehaviour
    {
        public static MenuUIManager instance;

        void Awake()
        {
            instance = this;
        }
        void Start()
        {
        }
        void Update()
        {
        }
    }
}
