/*
 * Sets the Animator's explode trigger on every frame the left mouse button is held.
 * OnStopAnimation passes the end of the animation on to BK_AltarShow.
 */
using UnityEngine;

namespace UI
{
    public class BK_AltarAnimation : MonoBehaviour
    {
        void Update()
        {
            if (Input.GetMouseButton(0))
            {
                GetComponent<Animator>().SetTrigger("explode");
            }
        }

        //动画结束回调
        public void OnStopAnimation()
        {
            BK_AltarShow.instance.OnStopAniamtion();
        }
    }
}
