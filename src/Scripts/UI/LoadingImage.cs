/*
 * On each enable, swaps in the picture of a random Loading-type activity. The current texture
 * stays when there are no such activities or the chosen one has no picture.
 */
using System;
using System.Collections.Generic;
using GameClient;
using UnityEngine;
using XLua;

namespace UI
{
    public class LoadingImage : MonoBehaviour
    {
        public UITexture texLoading;

        private void Awake()
        {
           texLoading = GetComponent<UITexture>();
        }

        private void OnEnable()
        {
            if (texLoading == null)
                return;

            List<ActivityInfo> infos = Client.Activity.GetActivityList(ActivityType.Loading);
            if(infos==null||infos.Count==0)
                return;

            // The int overload of Range excludes the upper bound, so the index is always in
            // 0..Count-1.
            int index = UnityEngine.Random.Range(0,infos.Count);
            if (infos[index].LoadingPic.Pic != null)
                texLoading.mainTexture = infos[index].LoadingPic.Pic;
        }
    }
}
