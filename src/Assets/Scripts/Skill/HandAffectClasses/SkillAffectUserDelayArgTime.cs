/*
 * Same countdown as SkillAffectUserDelay, but each spawn rereads the delay from TimeArg.
 */
namespace Game
{
    public class SkillAffectUserDelayArgTime : SkillAffectUserAtSpawned
    {
        private float _timer = 0;
        private float _delay = 1;
        public SkillArg TimeArg;

        private void Awake()
        {
            skillBase.doSkillSpawned += () =>
            {
                _timer = 0;
                // If TimeArg resolves to -1 because the skill argument is missing, 0 < -1 fails
                // and the affect never fires.
                _delay = TimeArg.Value(skillBase);
            };
        }

        // Update is called once per frame
        void Update()
        {
            if (_timer < _delay) // 未到延迟
            {
                _timer += UnityEngine.Time.deltaTime;

                if (_timer >= _delay) // 改发动效果
                {
                    skillBase.Affect(affectIndex, skillBase.skillInfo.user, true);
                }
            }
        }
    }
}
