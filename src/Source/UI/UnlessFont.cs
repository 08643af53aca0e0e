/*
 * An empty MonoBehaviour that declares no fields or methods.
 */
using UnityEngine;
namespace UI
{
    public class UnlessFont : MonoBehaviour
    {
    }

}
