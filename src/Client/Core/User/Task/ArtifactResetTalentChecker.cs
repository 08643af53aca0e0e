/*
 * Counts artifact skill resets that land on a configured rating, with a separate stored stat for
 * each rating.
 */
using System;
using System.Linq;

namespace GameClient
{
    /// <summary>
    /// 宝物重置技能检测
    /// </summary>
    public class ArtifactResetTalentChecker : TaskChecker
    {
        /// <summary>
        /// Parsed from the task parameter and appended to the stat key, so rating 4 uses
        /// "ArtifactResetTalent_4" and tasks for different ratings never share a count.
        /// </summary>
        private int rating;

        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Artifact_ResetSkill,
        };

        public override void SetTaskParam(string paramStr)
        {
            this.rating = int.Parse(paramStr);
        }

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("ArtifactResetTalent_" + rating);
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            if (args.Length >= 3)
            {
                var artifactInfo = Client.Artifact.GetInfo((int)args[0], (int)args[1]);
                var readAry = (int[])args[2];
                // Checks the three skill slots; a slot adds one if it is unlocked, is absent from
                // the index array in the third argument, and now has the configured rating.
                // Example: rating 4, slots 0 and 2 at rating 4, array {0}: only slot 2 counts, so
                // one reset can add up to three.
                for (int i = 0; i < 3; i++)
                {
                    if (artifactInfo.IsSkillUnlock(i) && readAry.Contains(i)  == false
                        && artifactInfo.Skills[i].Rating.Rating == this.rating)
                    {
                        SetStat("ArtifactResetTalent_" + rating, TaskProgress + 1);
                    }
                }

                base.OnEvent(eventType, args);
            }
        }
    }
}
