/*
 * Every 5 seconds while enabled, it writes a random idle variant to the Animator's IdleNum integer
 * parameter, and disabling cancels the repeat.
 */
using UnityEngine;
using XLua;

namespace UI
{
    public class CharacterAnimator : MonoBehaviour
    {
        public Animator animator;
        void Start()
        {
            animator = gameObject.GetComponent<Animator>();
            InvokeRepeating("ChangeAnimator", 5, 5);
        }
        void OnEnable()
        {
            InvokeRepeating("ChangeAnimator", 5, 5);
        }

        void OnDisable()
        {
            CancelInvoke("ChangeAnimator");
        }

        void ChangeAnimator()
        {
            // Integer Random.Range excludes its upper bound, so an idleCount of 3 yields 0, 1 or
            // 2.
            animator.SetInteger("IdleNum", Random.Range(0, idleCount));
        }

        public int idleCount = 3;

        void OnIdleEnd()
        {

        }
    }


}
