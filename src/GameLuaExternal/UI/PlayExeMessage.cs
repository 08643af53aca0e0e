/*
 * Only holds inspector-assigned references to four play board components; it has no behavior.
 */
namespace UI
{
    using UnityEngine;
    using XLua;

    public class PlayExeMessage : MonoBehaviour
    {
        public AdventurePlayBoard adventure;
        public ArenaPlayBoard arena;
        public MeleePVPPlayBoard melee;
        public WorldBossPlayBoard worldBoss;
    }
}
