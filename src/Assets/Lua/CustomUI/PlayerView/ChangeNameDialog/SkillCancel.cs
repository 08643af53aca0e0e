/*
 * Shows or hides one shared skill-cancel object and remembers which owner index showed it, so only
 * that owner, or a caller passing -1, can hide it.
 */
using UnityEngine;
using System;
using GameClient;
using UI;
using Game;

namespace UI
{
    public class SkillCancel : MonoBehaviour
    {
        public static SkillCancel instance = null;

        public GameObject SkillCancelGO;
        bool isShowSkillCancel = true;
        public bool IsShowSkillCancel { get { return isShowSkillCancel; } set { isShowSkillCancel = value; } }

        [NonSerialized]
        public int ownerIndex = -1;
        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            HideSkillCancel(-1);
        }


        public void ShowSkillCancel(int _ownerIndex)
        {
            // When IsShowSkillCancel is false, show requests are ignored.
            if (!isShowSkillCancel)
                return;

            ownerIndex = _ownerIndex;
            SkillCancelGO.SetActive(true);
        }

        public void HideSkillCancel(int _ownerIndex)
        {
            // If owner 2 showed it, HideSkillCancel(3) does nothing; HideSkillCancel(2) or (-1)
            // hides it and resets ownerIndex.
            if (ownerIndex == _ownerIndex||_ownerIndex ==-1)
            {
                SkillCancelGO.SetActive(false);
                ownerIndex = -1;
            }
        }
    }
}
