/*
 * Tracks how many distinct artifact ratings the player has obtained by packing one flag per rating
 * into a single integer stat, with the flag for a rating at decimal position 10^rating. OnEvent
 * sets that rating's digit the first time a non-material artifact of that rating is added.
 * TaskProgress decodes the stat by summing those digits.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameClient
{
    public class OwnArtifactChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{ EventEnum.Artifact_Add };
            }
        }

        public override int TaskProgress
        {
            get
            {
                return GetCountByProgress(GetStat<int>("OwnArtifact"));
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            if (args.Length >= 2)
            {
                // args[0] and args[1] together identify the added artifact.
                ArtifactInfo info = Client.Artifact.GetInfo((int)args[0], (int)args[1]);
                if (!info.Data.IsMat)
                {
                    int progress = GetStat<int>("OwnArtifact");
                    // Each rating owns one decimal digit, so rating 2 adds 100.
                    int add = (int)Mathf.Pow(10, info.Data.Rating.Rating);
                    // Skips ratings already recorded: with progress 100 and add 100, 100/100%2 is
                    // 1, so the stat is left unchanged.
                    if (!Convert.ToBoolean(progress / add % 2))
                    {
                        SetStat("OwnArtifact",progress + add);
                        base.OnEvent(eventType, args);
                    }
                }
            }

        }

        private int GetCountByProgress(int progress)
        {
            List<int> ratings = Client.Artifact.Ratings.Keys.ToList();
            // The descending order strips the higher digits first. With ratings {3,1} and progress
            // 1010, 1010/1000 gives 1 and leaves 10, then 10/10 gives 1, so the count is 2.
            ratings.Sort(delegate(int l,int r)
            {
                return r - l;
            });
            int ret = 0;
            int num = 0;
            int tempPro = progress;
            foreach (int rating in ratings)
            {
                num = tempPro / (int)Mathf.Pow(10, rating);
                tempPro %= (int)Mathf.Pow(10, rating);
                ret += num;
            }
            return ret;
        }
    }
}
