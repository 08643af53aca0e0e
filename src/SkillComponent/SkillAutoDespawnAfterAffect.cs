/*
 * Starts the despawn countdown only after the chosen affect event fires, then despawns once time
 * has elapsed; enabling the object clears both the flag and the timer.
 */
using UnityEngine;

namespace Game
{
    public class SkillAutoDespawnAfterAffect : SkillAutoDespawn
    {
        //接收到击中事件后才开始计时销毁

        [SerializeField]
        SkillAffectIndex _reciveAffectIndex;

        bool _startTimer = false;

        private void Awake()
        {
            // Later hits during the countdown leave the flag set and do not restart the timer.
            skillBase.doSkillAffectDic[_reciveAffectIndex] += (character) =>
            {
                _startTimer = true;
            };
        }

        private void OnEnable()
        {
            _startTimer = false;
            timer = 0;
        }

        private void Update()
        {
            if (_startTimer)
            {
                timer += Time.deltaTime;
                if (timer >= time)
                {
                    // Clearing the flag stops the countdown from calling DoDespawn again on later
                    // frames.
                    _startTimer = false;
                    DoDespawn();
                }
            }
        }
    }
}
