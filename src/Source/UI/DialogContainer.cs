/*
 * Serializable pairing of a dialog type with its array of dialog names.
 */
using System;
using XLua;

namespace UI
{
    [Serializable]
    public class DialogContainer
    {
        public DialogType type;
        public DialogName[] dialogItems;
    }

}
