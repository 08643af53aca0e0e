/*
 * Applies the inherited affect to the user once, _delay seconds of frame time after the last
 * spawn.
 */
namespace Game
{
    public class SkillAffectUserDelay : SkillAffectUserAtSpawned
    {
        private float _timer = 0;
        [UnityEngine.SerializeField]
        private float _delay = 1;

        private void Awake()
        {
            skillBase.doSkillSpawned += () => _timer = 0;
        }

        // Update is called once per frame
        void Update()
        {
            if (_timer < _delay) // 未到延迟
            {
                _timer += UnityEngine.Time.deltaTime;

                // With _delay 1 and frames of 0.3s, this fires on the fourth frame (1.2) and not
                // again until a spawn resets _timer.
                if (_timer >= _delay) // 改发动效果
                {
                    skillBase.Affect(affectIndex, skillBase.skillInfo.user, true);
                }
            }
        }
    }
}
