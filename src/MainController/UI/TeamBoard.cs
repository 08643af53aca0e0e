/*
 * Defines a board component whose enable, disable, start and update callbacks are all empty.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class TeamBoard : MonoBehaviour
    {
        void OnEnable()
        {
           
        }

        void OnDisable()
        {
           
        }
        void Start()
        {
        }

        void Update()
        {

        }
    }
}
