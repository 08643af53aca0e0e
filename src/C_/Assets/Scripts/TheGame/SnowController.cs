/*
 * Turns snow particle emission on at start when the current road line's first extra argument is 1,
 * and keeps the snow root at the camera's position each frame. When the player-controlled hero
 * enters this trigger, emission on each particle system flips, and this object deactivates so the
 * flip happens once.
 */
using UnityEngine;

namespace Game
{
	public class SnowController : MonoBehaviour
    {
        public Transform snowMain;
        public ParticleSystem[] snowObject;

        void Start()
        {
            if (RoadLineManager.ins.currentRoadLine.roadLineExtraArgs[0] == 1)
            {
                foreach (var v in snowObject)
                {
                    v.enableEmission = true;
                }
            }
            else
            {
                foreach (var v in snowObject)
                {
                    v.enableEmission = false;
                }
            }
        }

        void Update()
        {
            snowMain.position = LTHCamera.instance.transform.position;
        }

        void OnTriggerEnter(Collider collider)
        {
            if (collider.CompareTag(LayerManager.ins.playerTag))
            {
                var hero = collider.GetComponent<Hero>();
                // Assumes every collider with the player tag carries a Hero component.
                if (hero.isControled)
                {
                    foreach (var v in snowObject)
                    {
                        // Flips emission instead of setting it, so snow that was on turns off and
                        // snow that was off turns on.
                        v.enableEmission = !v.enableEmission;
                    }
                    // Deactivating also stops Update, so this component no longer moves snowMain.
                    gameObject.SetActive(false);
                }
            }
        }
	}
}
