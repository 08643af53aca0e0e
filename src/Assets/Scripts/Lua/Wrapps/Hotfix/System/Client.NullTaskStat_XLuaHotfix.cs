/*
 * Stands in for a task-stat store that keeps nothing, unless its hooks are set. Root hands back a
 * new empty dictionary on each read, SetStat discards its arguments, and GetStat returns null for
 * every key. Each member first defers to its static hook delegate when one is set.
 */
#pragma warning disable 184
using System;

namespace GameClient
{
    public class NullTaskStat : ITaskStat
    {
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        private static XLua.__Gen_Hotfix_Delegate471 __Hotfix0_get_Root;
        private static XLua.__Gen_Hotfix_Delegate18 __Hotfix0_SetStat;
        private static XLua.__Gen_Hotfix_Delegate46 __Hotfix0_GetStat;

        public NullTaskStat()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        public global::System.Collections.Generic.Dictionary<global::System.String, global::XPlugin.Security.AntiCheatValue.clong> Root
        {
            get
            {
                if (__Hotfix0_get_Root != null)
                {
                    return __Hotfix0_get_Root(this);
                }

                // A new dictionary is created on each read, so entries a caller adds aren't seen
                // by later reads.
                return new global::System.Collections.Generic.Dictionary<global::System.String, global::XPlugin.Security.AntiCheatValue.clong>();
            }
        }

        /// <summary>
        /// The key and value are ignored.
        /// </summary>
        public void SetStat(global::System.String key, global::System.Object value)
        {
            if (__Hotfix0_SetStat != null)
            {
                __Hotfix0_SetStat(this, key, value);
                return;
            }
        }

        public global::System.Object GetStat(global::System.String key)
        {
            if (__Hotfix0_GetStat != null)
            {
                return __Hotfix0_GetStat(this, key);
            }

            // A null result is the same for every key, known or not.
            return null;
        }
    }
}
#pragma warning restore 184
