/*
 * Runs the room chat panel. Update shows the placeholder label only while the input label is
 * empty, and sends the typed text when Enter is released. AddChatItem instantiates a label prefab
 * under the table for each message. Disabling the panel destroys every message and empties the
 * input field.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class PVPRoomChatList : MonoBehaviour
    {

        public static PVPRoomChatList instance;       // 用於關掉、打開

        public ListItemName item;
        public UITable table;
        public UISprite inputBG;
        public UILabel labInput;
        public UILabel labInit;
        public UIInput inputText;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
        }

        void Update()
        {
            if (inputText.value == null)
                return;

            labInit.alpha = labInput.text == string.Empty ? 1 : 0;

            // Both the main Return key and the keypad Enter count, on release. Empty input is not
            // sent.
            if (Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return))
            {
                if (!string.IsNullOrEmpty(inputText.value))
                {
                    SendInputChat();
                }
            }
        }

        public void SendInputChat()
        {
        }

        void OnDisable()
        {
            Clear();
        }

        public void AddChatItem(string context)
        {
            // The prefab is looked up by the name of the item enum value.
            var obj = MainNGUIController.Instance.LoadMenuAsObject(item.ToString(), ListItemName.None);
            GameObject go = Instantiate(obj) as GameObject;

            UILabel label = go.GetComponent<UILabel>();
            label.text = context;
            go.transform.parent = table.transform;
            // Reparenting keeps the world transform, so the local scale is reset to one after the
            // parent changes.
            go.transform.localScale = Vector3.one;
            // This asks the table to lay out its children again so the new line takes its place.
            table.repositionNow = true;
        }


        public void Clear()
        {
            foreach (var t in table.transform)
            {
                // Destroy is deferred to the end of the frame, so the children can be removed
                // while the transform is being enumerated.
                Destroy(((Transform)t).gameObject);
            }

            if (inputText != null)
            {
                inputText.value = string.Empty;
            }
        }

    }

}
