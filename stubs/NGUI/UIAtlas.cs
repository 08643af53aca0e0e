// Replacement for NGUI (a paid asset no registry serves): a sprite atlas asset; with no art it is a named blank placeholder.
using UnityEngine;

public class UIAtlas : Object
{
}
