/*
 * Reveals its text tweens one at a time, one per interval. It counts unscaled time, so it keeps
 * running while the time scale is zero. After the last text it holds the full set for one more
 * tick, then hides them all and starts again; disabling the component hides and rewinds every
 * text.
 */
using UnityEngine;

namespace UI
{
    public class AutoShowText : MonoBehaviour
    {
        public TweenScale[] texts;
        public float interval = 0.4f;
        //当前正在展现的文字索引
        private int index = 0;
        private float timer = 0;

        void Awake()
        {
            OnDisable();
        }

        void OnEnable()
        {
            index = 0;
            timer = 0;

            PlayText();
        }

        void OnDisable()
        {
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].ResetToBeginning();
                texts[i].gameObject.SetActive(false);
            }
        }

        void Update()
        {
            timer += Time.unscaledDeltaTime;

            // The while loop catches up on long frames; with an interval of 0.4, an accumulated
            // 1.0 plays two ticks and leaves 0.2.
            while (timer > interval)
            {
                timer -= interval;
                PlayText();
            }
        }

        public void PlayText()
        {
            // With three texts, indices 0 to 2 reveal them, index 3 only holds, and index 4 resets
            // to 0 and reveals the first text again in the same call.
            if (index >= texts.Length + 1)
            {
                for (int i = 0; i < texts.Length; i++)
                {
                    texts[i].ResetToBeginning();
                    texts[i].gameObject.SetActive(false);
                }
                index = 0;
            }
            else if (index >= texts.Length)
            {
                //全满状态，一段时间后全部重置
            }

            if (index < texts.Length)
            {
                texts[index].gameObject.SetActive(true);
                texts[index].PlayForward();
            }

            index++;
        }
    }
}
