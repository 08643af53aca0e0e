/*
 * Each frame copies the cast mount point's position, plus its rotation when FollowRotation is set,
 * onto this object; with no mount point the object stays where it is.
 */
using UnityEngine;
using HeavyDutyInspector;

namespace Game
{
    public class SkillFollowMoutPointPos : SkillBaseAssist
    {
        public bool FollowRotation = false;

        private Transform trans;

        private void Awake()
        {
            // Caching the transform saves the property lookup on every Update.
            trans = transform;
        }

        void Update()
        {
            if (skillBase.skillInfo.skillMountPoint != null)
            {
                trans.position = skillBase.skillInfo.skillMountPoint.position;

                if (FollowRotation)
                {
                    trans.rotation = skillBase.skillInfo.skillMountPoint.rotation;
                }
            }
        }
    }
}
