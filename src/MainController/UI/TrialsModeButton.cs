/*
 * Defines a trials mode button whose start, update and click handlers are empty.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class TrialsModeButton : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {

        }

        void OnClick()
        {

        }
    }

}
