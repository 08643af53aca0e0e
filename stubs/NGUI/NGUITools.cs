// Replacement for NGUI (a paid asset no registry serves): helper functions.
using UnityEngine;

public static class NGUITools
{
}
