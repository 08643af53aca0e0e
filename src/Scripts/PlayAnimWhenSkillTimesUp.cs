/*
 * Plays NextAnimName a set delay after the skill spawns. The delay is the skill time. With
 * PlayInAdvance it is the skill time minus the clip's length, so the clip ends when the skill time
 * does: a skill time of 3 and a clip of 1.2 play at 1.8 s.
 */
using Game;
using UnityEngine;

public class PlayAnimWhenSkillTimesUp : SkillBaseAssist
{
    public Animator Animator;
    public string NextAnimName;
    public SkillArg SkillTime;
    public bool PlayInAdvance;

    float delayTime;
    float timer;
    // Use this for initialization
    void Awake()
    {
        skillBase.doSkillSpawned += () =>
        {
            if (PlayInAdvance == false)
            {
                delayTime = SkillTime.Value(skillBase);
            }
            else
            {
                // If no clip has the name, delayTime is left as it was, which is 0 after a
                // disable.
                AnimationClip[] array;
                array = Animator.runtimeAnimatorController.animationClips;
                for (int i = 0; i < array.Length; i++)
                {
                    AnimationClip anim = array[i];
                    if (anim.name == NextAnimName)
                    {
                        delayTime = SkillTime.Value(skillBase) - anim.length;
                        break;
                    }
                }
            }
        };
    }

    void OnDisable()
    {
        delayTime = 0;
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer < delayTime)
        {
            timer += Time.deltaTime;
            // The clip plays once, on the frame the timer crosses the delay; a delay of zero or
            // less never triggers.
            if (timer >= delayTime)
            {
                Animator.Play(NextAnimName);
            }
        }
    }
}
