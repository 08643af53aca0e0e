using UnityEngine;
using Game;

namespace UI
{
    public class UpdateDarkHolePosition : MonoBehaviour
    {
        private Transform targetTra;
        private DarkHole darkHole;
        private Vector2 ve2 = new Vector2();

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
                darkHole.SetByWorld(targetTra.position, ve2);
            }
        }

        public void UpdatePosition(Transform tra, Vector2 ve2)
        {
            targetTra = tra;
            this.ve2 = ve2;
            Awake();
            if (darkHole != null && targetTra != null)
            {
                darkHole.SetByWorld(targetTra.position, this.ve2);
            }
        }
    }
}
