/*
 * Drives two red-point markers on the talent button from the hero shown in the UI, one bound to
 * the hero's rank notify mark and one to its talent mark. Enabling the object refreshes both from
 * UIInfo.ShowHeroInfo. A null hero clears both markers by passing null. Each method defers to its
 * static XLua hotfix delegate when one is set.
 */
namespace UI
{
    using GameClient;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class TalentButton : MonoBehaviour
    {
        public CommonRedPoint redPoint;
        public CommonRedPoint talentRedPoint;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_SetData;

        public TalentButton()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        private void OnEnable()
        {
            if (__Hotfix0_OnEnable != null)
            {
                __Hotfix0_OnEnable.Invoke(this);
            }
            else
            {
                this.SetData(UIInfo.ShowHeroInfo);
            }
        }

        public void SetData(HeroInfo info)
        {
            if (__Hotfix0_SetData != null)
            {
                __Hotfix0_SetData.Invoke(this, info);
            }
            else if (info != null)
            {
                this.redPoint.SetData(info.Rank.NotifyMark);
                this.talentRedPoint.SetData(info.TalentMark);
            }
            else
            {
                this.redPoint.SetData(null);
                this.talentRedPoint.SetData(null);
            }
        }
    }
}
