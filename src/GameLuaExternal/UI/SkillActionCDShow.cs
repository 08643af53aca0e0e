/*
 * Drives a shared action cooldown shown by filling a set of sprites; SkillButton reads it through
 * the static instance and isCDing. ShowCD() opens a cooldown with full fill, OffCD(float) gives it
 * a duration that Update counts down, and OffCD() ends it at once.
 */
namespace UI
{
    using UnityEngine;
    using XLua;

    public class SkillActionCDShow : MonoBehaviour
    {
        public UISprite[] actionCDTags;
        /// <summary>
        /// Remaining seconds; UpdateCD only counts down while this is above zero.
        /// </summary>
        private float mCDTime;
        public bool isCDing;
        private float totalCDTime;
        public static SkillActionCDShow instance;

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Sets a duration only for a cooldown already running, such as one opened by ShowCD();
        /// when idle the call is ignored.
        /// </summary>
        public void OffCD(float cdTime)
        {
            if (this.isCDing)
            {
                this.mCDTime = this.totalCDTime = cdTime;
            }
        }

        public void OffCD()
        {
            if (this.isCDing)
            {
                for (int i = 0; i < this.actionCDTags.Length; i++)
                {
                    this.actionCDTags[i].fillAmount = 0f;
                }
                this.isCDing = false;
            }
        }

        private void OnEnable()
        {
            for (int i = 0; i < this.actionCDTags.Length; i++)
            {
                this.actionCDTags[i].fillAmount = 0f;
            }
            this.isCDing = false;
        }

        /// <summary>
        /// Does nothing while a cooldown runs, so a second call cannot restart or extend it.
        /// </summary>
        public void ShowCD(float cdTime)
        {
            if (!this.isCDing)
            {
                this.isCDing = true;
                this.mCDTime = this.totalCDTime = cdTime;
                for (int i = 0; i < this.actionCDTags.Length; i++)
                {
                    this.actionCDTags[i].fillAmount = 1f;
                }
            }
        }

        /// <summary>
        /// Leaves mCDTime untouched, so the fill only drains once a positive duration is present,
        /// normally supplied by OffCD(float).
        /// </summary>
        public void ShowCD()
        {
            this.isCDing = true;
            for (int i = 0; i < this.actionCDTags.Length; i++)
            {
                this.actionCDTags[i].fillAmount = 1f;
            }
        }

        private void Start()
        {
        }

        private void Update()
        {
            this.UpdateCD();
        }

        private void UpdateCD()
        {
            if (this.isCDing && (this.mCDTime > 0f))
            {
                this.mCDTime -= Time.deltaTime;
                for (int i = 0; i < this.actionCDTags.Length; i++)
                {
                    if (this.mCDTime <= 0f)
                    {
                        this.actionCDTags[i].fillAmount = 0f;
                    }
                    else
                    {
                        // Fill is the remaining fraction: with totalCDTime 2 and mCDTime 1.5 each
                        // sprite shows 0.75.
                        this.actionCDTags[i].fillAmount = this.mCDTime / this.totalCDTime;
                    }
                }
                if (this.mCDTime <= 0f)
                {
                    this.isCDing = false;
                }
            }
        }
    }
}
