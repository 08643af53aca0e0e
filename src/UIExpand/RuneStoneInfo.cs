/*
 * A serializable group of NGUI references for a rune stone info panel, plus the stone and item
 * data it displays; it has no behaviour of its own.
 */
using UnityEngine;

namespace UI
{
    [System.Serializable]
    public class UIRuneStoneInfo
    {
        public GameObject goInfo;
        public SpringPosition tweInfo;
        public UISprite sprIcon;
        public UISprite sprFrame;
        public UILabel labName;
        public UILabel labAmount;
        public UILabel labIntro;
        public UILabel labStory;
        public UILabel labPremise;
        public UILabel labButtonText;
        public GameObject goLight;
        public CommonButton button;

        public GameClient.RuneStoneInfo info;
        public GameClient.ItemData data;
    }
}
