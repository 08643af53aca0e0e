/*
 * Keeps the DarkHole on this object centred on a target transform. UpdatePosition stores the
 * target and hole size and places the hole at once, and Update repeats this each frame so the hole
 * follows a moving target.
 */
using UnityEngine;
using Game;

namespace UI
{
    public class UpdateDarkHolePosition : MonoBehaviour
    {
        private Transform targetTra;
        private DarkHole darkHole;
        private Vector2 holeSize = new Vector2();

        void Awake()
        {
            darkHole = this.gameObject.GetComponent<DarkHole>();
            darkHole.cam = MainNGUICamera.instance.GetComponent<Camera>();
        }

        void Start()
        {

        }

        void Update()
        {
            if (darkHole != null && targetTra != null)
            {
                darkHole.SetByWorld(targetTra.position, holeSize);
            }
        }

        public void UpdatePosition(Transform tra, Vector2 holeSize)
        {
            targetTra = tra;
            this.holeSize = holeSize;
            // Runs Awake again so darkHole and its camera are set even if UpdatePosition is called
            // before Unity has run Awake.
            Awake();
            if (darkHole != null && targetTra != null)
            {
                darkHole.SetByWorld(targetTra.position, this.holeSize);
            }
        }
    }
}
