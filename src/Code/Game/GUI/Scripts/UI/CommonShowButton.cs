/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;

namespace UI
{
    public class CommonShowButton : MonoBehaviour
    {
    }
}
