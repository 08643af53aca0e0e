// Replacement for NGUI (a paid asset no registry serves): types a label's text out; the game only holds a reference to it.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
}
