/*
 * Represents one entry in the NGUI screen stack: a menu plus five dialog slots, filled from the
 * bottom up. The dialog property reads the highest non-empty slot and writes into the lowest empty
 * one. Equals and GetHashCode compare the menu and every slot, so equal entries can be matched or
 * used as keys. CopyFromType and DifferentParams change an entry in place against another entry of
 * the same shape.
 */
namespace UI
{
    /// <summary>
    /// NGUI界面栈的一项：一个菜单和至多5层对话框
    /// </summary>
    public class MainNGUIType
    {
        /// <summary>
        /// 菜单
        /// </summary>
        public MenuType menu;

        /// <summary>
        /// 对话框(按层，0为最下层；与对话框面板顺序一致)
        /// </summary>
        public DialogType[] dialogArray;

        public MainNGUIType(MenuType _menu, DialogType _dialog1, DialogType _dialog2, DialogType _dialog3, DialogType _dialog4, DialogType _dialog5)
        {
            menu = _menu;
            // The array always has exactly five slots. The copy and compare methods index the
            // other entry's array by this length.
            dialogArray = new DialogType[] { _dialog1, _dialog2, _dialog3, _dialog4, _dialog5 };
        }

        /// <summary>
        /// 最上层的对话框；赋值时放到上一层(None则清空所有对话框)
        /// </summary>
        public DialogType dialog
        {
            get
            {
                // Scans from the top slot downward, so gaps are skipped: the slots [A, None, B,
                // None, None] return B.
                for (int i = dialogArray.Length - 1; i >= 0; i--)
                {
                    if (dialogArray[i] != DialogType.None)
                    {
                        return dialogArray[i];
                    }
                }
                return DialogType.None;
            }
            set
            {
                if (value == DialogType.None)
                {
                    // Assigning None clears every slot, not only the top one.
                    for (int i = 0; i < dialogArray.Length; i++)
                    {
                        dialogArray[i] = DialogType.None;
                    }
                    return;
                }
                int index = 0;
                // Finds the first empty slot counting from the bottom. With [A, None, B, None,
                // None], the new dialog goes into slot 1, below B. If all five slots are full, the
                // loop stops at index 4 and the top dialog is replaced.
                while (index < dialogArray.Length - 1 && dialogArray[index] != DialogType.None)
                {
                    index++;
                }
                dialogArray[index] = value;
            }
        }

        /// <summary>
        /// 复制另一项的菜单和对话框
        /// </summary>
        public void CopyFromType(MainNGUIType other)
        {
            menu = other.menu;
            for (int i = 0; i < dialogArray.Length; i++)
            {
                dialogArray[i] = other.dialogArray[i];
            }
        }

        /// <summary>
        /// 只保留与另一项不同的部分(相同的置为None)
        /// </summary>
        public void DifferentParams(MainNGUIType other)
        {
            if (menu == other.menu)
            {
                menu = MenuType.None;
            }
            for (int i = 0; i < dialogArray.Length; i++)
            {
                // Compares slot by slot, so the same dialog on different layers counts as
                // different.
                if (dialogArray[i] == other.dialogArray[i])
                {
                    dialogArray[i] = DialogType.None;
                }
            }
        }

        public override bool Equals(object obj)
        {
            MainNGUIType other = obj as MainNGUIType;
            if (other == null || menu != other.menu)
            {
                return false;
            }
            for (int i = 0; i < dialogArray.Length; i++)
            {
                if (dialogArray[i] != other.dialogArray[i])
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            int hash = (int)menu;
            for (int i = 0; i < dialogArray.Length; i++)
            {
                // Folds the menu and each slot together with a multiplier of 31, so entries that
                // are Equals get the same hash.
                hash = hash * 31 + (int)dialogArray[i];
            }
            return hash;
        }
    }
}
