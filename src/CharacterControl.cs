/*
 * Moves a character with its NavMeshAgent and keeps that movement in step with the character's
 * state machine. MoveWithPathFind sets move and a path. Update then does one of two things: it
 * stops the agent once it is within stopping range, or it applies repel and sprint buffs as direct
 * displacement. While in Run, Update also decides whether to report reaching attack range, to
 * re-path toward the target, or to report reaching position. ChangeMoveSpeed scales agent and
 * animator speed against originMoveSpeed, which OnApplyHeroInfo sets, so hero info must be applied
 * before speed changes give a meaningful ratio.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using XPlugin.Security;

namespace Game
{
    public class CharacterControl : CharacterCom
    {
        /// <summary>
        /// Move, MoveWithPathFind, Stop and ChangeMoveSpeed all return without effect while this
        /// agent is disabled.
        /// </summary>
        public NavMeshAgent agent;

        /// <summary>
        /// True from MoveWithPathFind until Stop. Update reads it to know a path is active, and, in
        /// Run with no attack target, to emit Reach_position once it is false.
        /// </summary>
        [NonSerialized]
        public bool move;

        /// <summary>
        /// Base speed used as the divisor for animatorRate; a zero here makes that float division
        /// yield infinity, or NaN when the new value is also zero.
        /// </summary>
        [NonSerialized]
        public AntiCheatValue.cfloat originMoveSpeed;

        /// <summary>
        /// Animator speed multiplier for running; e.g. ChangeMoveSpeed(3, true) with
        /// originMoveSpeed 6 gives 0.5.
        /// </summary>
        [NonSerialized]
        public float animatorRate = 1;

        /// <summary>
        /// With a target out of reach, Update re-issues Run_to_position only on frames whose
        /// frameCount is a multiple of this, not every frame.
        /// </summary>
        const int FollowFrame = 20;
        NavMeshPath path;

        /// <summary>
        /// Slack added to stoppingDistance that grows with frame time, since longer frames cover
        /// more ground between checks: about 1.1 at deltaTime 0.016666 and about 2.1 at 0.0333.
        /// </summary>
        float StopCheckDis
        {
            get
            {
                return 0.1f + Time.deltaTime / 0.016666f;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // One NavMeshPath is reused by every MoveWithPathFind call instead of being allocated
            // per request.
            path = new NavMeshPath();
        }

        public override void OnApplyHeroInfo(GameClient.HeroInfo heroInfo, bool applyIntensity)
        {
            // Agent speed and base speed start equal, so animatorRate stays 1 until
            // ChangeMoveSpeed passes a different value.
            float moveSpeed = (float)heroInfo.TotalAttr.MoveSpeed;
            agent.speed = moveSpeed;
            originMoveSpeed = moveSpeed;
        }

        /// <summary>
        /// Displaces the agent by offset with no path; used by the buff branches of Update, and it
        /// turns rotation updating back on after Stop turned it off.
        /// </summary>
        private void Move(Vector3 offset)
        {
            if (!agent.enabled)
                return;

            agent.Move(offset);
            agent.updateRotation = true;
        }

        public void MoveWithPathFind(Vector3 target)
        {
            if (!agent.enabled)
                return;

            // The old path is cleared first, so if both calculations below fail the agent has no
            // path while move is still set to true.
            agent.ResetPath();
            agent.updateRotation = true;

            // A zero or negative speed turns the request into a path to the current position,
            // which Update then finds within stopping range.
            if (agent.speed <= 0)
                target = transform.position;

            move = true;
            NavMeshHit hit;
            // Tries a direct path first; if that fails, it snaps the target to the nearest NavMesh
            // point within 20 units and tries once more; if both fail, no path is set.
            if (agent.CalculatePath(target, path))
            {
                agent.SetPath(path);
            }
            else if (NavMesh.SamplePosition(target, out hit, 20, NavMesh.AllAreas))
            {
                if (agent.CalculatePath(hit.position, path))
                {
                    agent.SetPath(path);
                }
            }
        }

        /// <summary>
        /// Clears move and halts the agent; rotation updating is switched off so the agent no
        /// longer turns the character.
        /// </summary>
        public void Stop()
        {
            if (!agent.enabled)
                return;

            move = false;
            agent.Stop();
            agent.updateRotation = false;
        }

        /// <summary>
        /// After this, Update skips all movement and only turns a Run state into Reach_position; no
        /// method here re-enables the agent.
        /// </summary>
        public void DisableAgent()
        {
            agent.enabled = false;
        }

        private void Update()
        {
            // With the agent off, nothing else here would end a run, so a character in Run is sent
            // to Idle via Reach_position.
            if (!agent.enabled)
            {
                if(this.characterState.IsCurrentState(CharacterFSM.State.Run))
                    this.characterState.ProcessEvent(CharacterFSM.Event.Reach_position);
                return;
            }

            // Dead characters skip both the movement handling and the Run checks below.
            if (!this.characterHealth.isAlive)
                return;

            // Repel takes priority over sprint. Either one halts path-following every frame and
            // pushes by direction × speed × deltaTime; e.g. speed 5 at deltaTime 0.02 moves 0.1
            // units.
            if (this.characterBuff.buffRepel.isAffect)
            {
                Stop();
                Move(this.characterBuff.buffRepel.direction * this.characterBuff.buffRepel.speed * Time.deltaTime);
            }
            else if (this.characterBuff.buffSprint.isAffect)
            {
                Stop();
                Move(this.characterBuff.buffSprint.direction * this.characterBuff.buffSprint.speed * Time.deltaTime);
            }
            else if(move && agent.remainingDistance < agent.stoppingDistance + StopCheckDis)
            {
                // Arrival test: with stoppingDistance 0.5 at 60 fps, the agent stops once
                // remainingDistance drops under about 1.6.
                Stop();
            }

            // Runs after the movement block, so a Stop made above in this frame already shows as
            // move being false.
            if (this.characterState.IsCurrentState(CharacterFSM.State.Run))
            {
                var targetControl = this.characterAttack.attackTarget;

                if (targetControl != null)
                {
                    var distance = Vector3.Distance(transform.position, targetControl.transform.position);
                    // Reach is attackRadius plus the target's skinRadius minus 0.1; e.g. radius 2
                    // and skin 0.5 give 2.4.
                    var radius = this.characterAttack.attackRadius + this.characterAttack.attackTarget.characterHealth.skinRadius - 0.1f;

                    if (distance <= radius)
                    {
                        RaycastHit hit;
                        // Within reach, a wall or door on the line between the two positions keeps
                        // the character running toward the target. A clear line fires
                        // Reach_attack_range instead, which the state machine turns from Run into
                        // Idle.
                        if(Physics.Raycast(transform.position, targetControl.transform.position - transform.position, out hit,Vector3.Distance(transform.position,targetControl.transform.position), LayerManager.ins.wall | LayerManager.ins.door))
                        {
                            this.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, targetControl.transform.position);
                        }
                        else
                        {
                            this.characterState.ProcessEvent(CharacterFSM.Event.Reach_attack_range);
                        }
                    }
                    else if(Time.frameCount % FollowFrame == 0)
                    {
                        // Out of reach, the character re-paths toward the target's current
                        // position only every FollowFrame frames.
                        this.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, targetControl.transform.position);
                    }
                }
                else if(!characterControl.move)
                {
                    // No target and no active move means the run is over, so Run is left via
                    // Reach_position.
                    this.characterState.ProcessEvent(CharacterFSM.Event.Reach_position);
                }
            }
        }

        /// <summary>
        /// Sets only the agent speed, so animatorRate always stays relative to originMoveSpeed. The
        /// animator itself changes at once only in Run; in any other state the rate is just stored.
        /// </summary>
        public void ChangeMoveSpeed(float value, bool applyAnimatorSpeed)
        {
            if (!agent.enabled)
                return;

            agent.speed = value;
            if (applyAnimatorSpeed)
            {
                animatorRate = value / (float)originMoveSpeed;
                if (this.characterState.IsCurrentState(CharacterFSM.State.Run))
                    characterState.animator.speed = animatorRate;
            }
        }


    }
}
