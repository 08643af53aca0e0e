/*
 * Base class with empty virtual hooks for hero setup and for gaining or losing control, which
 * subclasses override as needed.
 */
using GameClient;
using UnityEngine;

namespace Game
{
    public class HeroBehaviour
    {
        public Hero hero;

        public virtual void OnSetPrefabToHero(Hero hero)
        {
           
        }

        public virtual void OnSetControl()
        {
            
        }

        public virtual void OnUnSetControl()
        {            
            
        }
    }
}
