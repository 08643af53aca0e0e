/*
 * Registers each control-switch button by its index in a shared sorted list.
 * AdventurePlayBoard.SelectHero walks that list to highlight only the chosen hero. Clicking a
 * button asks Game.UIInterface to switch control to that index, and index 0 starts highlighted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class ChangeControlButton : MonoBehaviour
    {
        public static SortedList<int, ChangeControlButton> controls = new SortedList<int, ChangeControlButton>();

        public int index;
        public GameObject light;
        /// <summary>
        /// 头像框
        /// </summary>
        public TweenScale headScale;
        public TweenScale iconScale;
        public TweenAlpha iconAlpha;
        public UISprite sprHPFG;

        void Awake()
        {
            ChangeControlButton value = null;
            // A different button already stored under this index is replaced by this one; the same
            // instance is left in place.
            if (controls.TryGetValue(index, out value))
            {
                if (value != this)
                {
                    controls.Remove(index);
                    controls.Add(index, this);
                }
            }
            else
            {
                controls.Add(index, this);
            }            
            // Index 0 is lit in Awake without playing the selection tweens.
            if (index == 0)
            {
                //默认选中主角
                light.SetActive(true);
            }
        }

        void OnDestroy()
        {
            // Destroying any one button empties the whole registry, not just its own entry.
            controls.Clear();
        }        

        void OnClick()
        {
            Game.UIInterface.ChangeControledHere(index);
        }

        public void SetSelected(bool isSelected)
        {
            // Returns early when the highlight already matches, so the tweens and colour change
            // run only on an actual switch.
            if (light.activeSelf == isSelected) return;
            if (isSelected)
            {
                headScale.PlayForward();
                light.SetActive(true);
                //添加转换动效
                iconAlpha.ResetToBeginning();
                iconAlpha.PlayForward();
                iconScale.ResetToBeginning();
                iconScale.PlayForward();
                sprHPFG.color = Game.HUDProgressBase.Green;
            }
            else
            {
                headScale.ResetToBeginning();
                light.SetActive(false);
                sprHPFG.color = Game.HUDProgressBase.Blue;
            }
        }
    }
}
