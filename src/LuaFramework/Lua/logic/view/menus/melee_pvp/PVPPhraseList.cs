/*
 * Keeps a static instance of the quick chat phrase list. It fills the scroll list from the Phrases
 * array shortly after each enable and clears it on disable. Phrase items close it through Hide.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class PVPPhraseList : MonoBehaviour
    {

        /// <summary>
        /// 静态对象
        /// </summary>
        public static PVPPhraseList instance;

        /// <summary>
        /// 垂直滚动列表
        /// </summary>
        public AdvenceListContent scrollContent;

        public string[] Phrases;


        /// <summary>
        /// 当模型对象Awake时给静态对象赋值
        /// </summary>
        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// 启用时延迟刷新短语列表
        /// </summary>
        void OnEnable()
        {
            // UpdatePhrases is invoked by its name string 0.01 seconds later, so renaming that
            // method stops the list from filling.
            Invoke("UpdatePhrases", 0.01f);
        }

        void OnDisable()
        {
            scrollContent.ClearData();
        }

        public void UpdatePhrases()
        {
            List<object> data = new List<object>();

            for (int i = 0, count = Phrases.Length; i < count; i++)
            {
                data.Add(Phrases[i]);
            }

            scrollContent.setData(data);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }


    }

}
