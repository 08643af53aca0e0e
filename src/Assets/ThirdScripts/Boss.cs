/*
 * Marks a character as a boss by enlarging its body and attaching a boss indicator. It also keeps
 * the boss in the static bossList while it is enabled and alive.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// boss behaviour
    /// </summary>
    public class Boss : CharacterCom
    {
        public Enemy enmeyCom;
        public static List<Boss> bossList = new List<Boss>();

        /// <summary>
        /// OnEnable and OnDisable keep bossList in step with the enabled state. The Contains checks
        /// stop a re-enabled boss from being added twice.
        /// </summary>
        void OnEnable()
        {
            if (!bossList.Contains(this))
            {
                bossList.Add(this);
            }
        }

        void OnDisable()
        {

            if (bossList.Contains(this))
            {
                bossList.Remove(this);
            }
        }
        protected override void Awake()
        {
            base.Awake();
            //change the boss body scale
            if (characterRenderer.bodyScale != null)
                characterRenderer.bodyScale.SetUniformLocalScale(1.2f);

            //create the boss indicator
            GameObject providerIndicator = (GameObject)Instantiate(Singleton<GameObjectManager>.Ins.bossIndicatorPrefab);
            // The indicator is parented with zero local position and rotation, so it follows the
            // boss. It is scaled by the buff scale factor.
            providerIndicator.transform.parent = transform;
            providerIndicator.transform.localPosition = Vector3.zero;
            providerIndicator.transform.localRotation = Quaternion.identity;
            (providerIndicator.transform).SetUniformLocalScale(characterBuff.scaleFactor);

             characterHealth.doDeath += characterHealth_doDeath;

            bossList.Add(this);
        }

        /// <summary>
        /// A dead boss leaves bossList even while its component is still enabled.
        /// </summary>
        void characterHealth_doDeath(CharacterCom murderer)
        {
            bossList.Remove(this);
        }
    }

}
