/*
 * Turns the object to face bkCamera around the vertical axis only, by aiming at the camera's x and
 * z at its own height. It does this on enable, and again on the first frame its child count drops
 * to zero after being nonzero.
 */
using UnityEngine;

namespace UI
{
    public class LookAtCamera : MonoBehaviour
    {


        public Transform bkCamera;

        /// <summary>
        /// The child count seen on the previous frame; zero means the last re-aim has already been
        /// done.
        /// </summary>
        private int iChilCount = 0;

        void OnEnable()
        {

            transform.LookAt(new Vector3(bkCamera.position.x, transform.position.y, bkCamera.position.z));
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (transform.childCount == 0 && iChilCount != 0)
            {
                transform.LookAt(new Vector3(bkCamera.position.x, transform.position.y, bkCamera.position.z));
                iChilCount = 0;
            }
            else
            {
                iChilCount = transform.childCount;
            }
        }

    }
}
