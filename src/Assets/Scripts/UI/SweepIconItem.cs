/*
 * Declares an empty MonoBehaviour that adds no behaviour to its GameObject.
 */
using UnityEngine;

namespace UI
{
	public class SweepIconItem : MonoBehaviour {
	}
}
