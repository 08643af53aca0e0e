/*
 * A flat state machine over six character states and ten events. processEvent switches on the
 * current state and compares the event with that state's allowed transitions. On a match it raises
 * the old state's Leave event, stores the old state in _lastState, switches _currentState, and
 * raises the new state's Enter event; events with no match are ignored. Death has no way out, and
 * only Run can transition to itself, via Run_to_position. Only Run + Reach_position raises
 * OnReachPos, between OnRunLeave and the switch. _backState is only stored and returned;
 * transitions never touch it.
 */
using UnityEngine;
/// <summary>
/// The switch happens between the two calls, so a Leave handler reading currentState() still sees
/// the old state and an Enter handler sees the new one.
/// </summary>
public class CharacterFSM
{
	/// <summary>
	/// Values are explicit; stateName maps each one to its text.
	/// </summary>
	public enum State
	{
		Attack = 0,
		Death = 1,
		Faint = 2,
		Idle = 3,
		Run = 4,
		Skill = 5,
	}

	/// <summary>
	/// Which events a state accepts is decided only by processEvent; e.g. Find_enemy is handled
	/// only in Idle, and Skill_end only in Skill.
	/// </summary>
	public enum Event
	{
		Death = 0,
		Enemy_miss = 1,
		Faint = 2,
		Faint_over = 3,
		Find_enemy = 4,
		Reach_attack_range = 5,
		Reach_position = 6,
		Run_to_position = 7,
		Skill_end = 8,
		Use_skill = 9,
	}

	/// <summary>
	/// Every callback has this same shape and receives the obj passed to processEvent, which
	/// defaults to null; an event with no subscribers is skipped by its null check.
	/// </summary>
	public delegate void _OnAttackEnter(object obj);

	public event _OnAttackEnter OnAttackEnter;

	public delegate void _OnAttackLeave(object obj);

	public event _OnAttackLeave OnAttackLeave;

	public delegate void _OnDeathEnter(object obj);

	public event _OnDeathEnter OnDeathEnter;

	public delegate void _OnDeathLeave(object obj);

	public event _OnDeathLeave OnDeathLeave;

	public delegate void _OnFaintEnter(object obj);

	public event _OnFaintEnter OnFaintEnter;

	public delegate void _OnFaintLeave(object obj);

	public event _OnFaintLeave OnFaintLeave;

	public delegate void _OnIdleEnter(object obj);

	public event _OnIdleEnter OnIdleEnter;

	public delegate void _OnIdleLeave(object obj);

	public event _OnIdleLeave OnIdleLeave;

	/// <summary>
	/// Raised only for Run + Reach_position, after OnRunLeave and before the state becomes Idle.
	/// </summary>
	public delegate void _OnReachPos(object obj);

	public event _OnReachPos OnReachPos;

	public delegate void _OnRunEnter(object obj);

	public event _OnRunEnter OnRunEnter;

	public delegate void _OnRunLeave(object obj);

	public event _OnRunLeave OnRunLeave;

	public delegate void _OnSkillEnter(object obj);

	public event _OnSkillEnter OnSkillEnter;

	public delegate void _OnSkillLeave(object obj);

	public event _OnSkillLeave OnSkillLeave;

	/// <summary>
	/// Starts as Idle and has no setter, so only processEvent changes it.
	/// </summary>
	private State _currentState;

	/// <summary>
	/// The state before the most recent transition; it stays Idle until the first transition, and
	/// after a Run→Run transition it holds Run.
	/// </summary>
	private State _lastState;

	/// <summary>
	/// processEvent never reads or writes this; it holds Attack, the enum's zero value, until
	/// setBackState is called.
	/// </summary>
	private State _backState;

	public CharacterFSM()
	{
		_currentState = State.Idle;
		_lastState = _currentState;
	}

	/// <summary>
	/// Values outside the enum, which casts allow, yield "Unknown".
	/// </summary>
	public string stateName(State state)
	{
		switch (state)
		{
			case State.Attack:
				return "Attack";
			case State.Death:
				return "Death";
			case State.Faint:
				return "Faint";
			case State.Idle:
				return "Idle";
			case State.Run:
				return "Run";
			case State.Skill:
				return "Skill";
			default:
				return "Unknown";
		}
	}

	public State currentState()
	{
		return _currentState;
	}

	public State lastState()
	{
		return _lastState;
	}

	public State getBackState()
	{
		return _backState;
	}

	/// <summary>
	/// Returns its argument, so the call can be used inline.
	/// </summary>
	public State setBackState(State stat)
	{
		_backState = stat;
		return stat;
	}

	/// <summary>
	/// Example: in Run, Reach_attack_range raises OnRunLeave, sets _lastState to Run and
	/// _currentState to Idle, then raises OnIdleEnter; the same event in Idle changes nothing.
	/// </summary>
	public void processEvent(Event events, object obj = null)
	{
		switch (_currentState)
		{
			// Attack accepts Death, Enemy_miss (to Idle), Faint, Run_to_position and Use_skill;
			// each branch breaks, so at most one fires.
			case State.Attack:
				if (events == Event.Death)
				{
					if (OnAttackLeave != null)
					{
						OnAttackLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Death;
					if (OnDeathEnter != null)
					{
						OnDeathEnter(obj);
					}
					break;
				}
				if (events == Event.Enemy_miss)
				{
					if (OnAttackLeave != null)
					{
						OnAttackLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Idle;
					if (OnIdleEnter != null)
					{
						OnIdleEnter(obj);
					}
					break;
				}
				if (events == Event.Faint)
				{
					if (OnAttackLeave != null)
					{
						OnAttackLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Faint;
					if (OnFaintEnter != null)
					{
						OnFaintEnter(obj);
					}
					break;
				}
				if (events == Event.Run_to_position)
				{
					if (OnAttackLeave != null)
					{
						OnAttackLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Run;
					if (OnRunEnter != null)
					{
						OnRunEnter(obj);
					}
					break;
				}
				if (events == Event.Use_skill)
				{
					if (OnAttackLeave != null)
					{
						OnAttackLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Skill;
					if (OnSkillEnter != null)
					{
						OnSkillEnter(obj);
					}
				}
				break;
			// Death is terminal: every event is ignored here.
			case State.Death:
				break;
			// Faint leaves only on Death, or on Faint_over, which goes to Idle and not to the
			// state held before fainting.
			case State.Faint:
				if (events == Event.Death)
				{
					if (OnFaintLeave != null)
					{
						OnFaintLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Death;
					if (OnDeathEnter != null)
					{
						OnDeathEnter(obj);
					}
				}
				else if (events == Event.Faint_over)
				{
					if (OnFaintLeave != null)
					{
						OnFaintLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Idle;
					if (OnIdleEnter != null)
					{
						OnIdleEnter(obj);
					}
				}
				break;
			// Idle accepts Death, Faint, Find_enemy (to Attack), Run_to_position and Use_skill;
			// Enemy_miss, both Reach events and Skill_end are ignored.
			case State.Idle:
				if (events == Event.Death)
				{
					if (OnIdleLeave != null)
					{
						OnIdleLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Death;
					if (OnDeathEnter != null)
					{
						OnDeathEnter(obj);
					}
				}
				else if (events == Event.Faint)
				{
					if (OnIdleLeave != null)
					{
						OnIdleLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Faint;
					if (OnFaintEnter != null)
					{
						OnFaintEnter(obj);
					}
				}
				else if (events == Event.Find_enemy)
				{
					if (OnIdleLeave != null)
					{
						OnIdleLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Attack;
					if (OnAttackEnter != null)
					{
						OnAttackEnter(obj);
					}
				}
				else if (events == Event.Run_to_position)
				{
					if (OnIdleLeave != null)
					{
						OnIdleLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Run;
					if (OnRunEnter != null)
					{
						OnRunEnter(obj);
					}
				}
				else if (events == Event.Use_skill)
				{
					if (OnIdleLeave != null)
					{
						OnIdleLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Skill;
					if (OnSkillEnter != null)
					{
						OnSkillEnter(obj);
					}
				}
				break;
			// Run accepts the most events; Enemy_miss, Reach_attack_range and Reach_position all
			// end in Idle.
			case State.Run:
				if (events == Event.Death)
				{
					if (OnRunLeave != null)
					{
						OnRunLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Death;
					if (OnDeathEnter != null)
					{
						OnDeathEnter(obj);
					}
				}
				else if (events == Event.Enemy_miss)
				{
					if (OnRunLeave != null)
					{
						OnRunLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Idle;
					if (OnIdleEnter != null)
					{
						OnIdleEnter(obj);
					}
				}
				else if (events == Event.Faint)
				{
					if (OnRunLeave != null)
					{
						OnRunLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Faint;
					if (OnFaintEnter != null)
					{
						OnFaintEnter(obj);
					}
				}
				else if (events == Event.Reach_attack_range)
				{
					if (OnRunLeave != null)
					{
						OnRunLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Idle;
					if (OnIdleEnter != null)
					{
						OnIdleEnter(obj);
					}
				}
				else if (events == Event.Reach_position)
				{
					if (OnRunLeave != null)
					{
						OnRunLeave(obj);
					}
					if (OnReachPos != null)
					{
						OnReachPos(obj);
					}
					_lastState = _currentState;
					_currentState = State.Idle;
					if (OnIdleEnter != null)
					{
						OnIdleEnter(obj);
					}
				}
				else if (events == Event.Run_to_position)
				{
					// Run_to_position while already running still raises OnRunLeave and then
					// OnRunEnter, so subscribers see a fresh run carrying the new obj.
					if (OnRunLeave != null)
					{
						OnRunLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Run;
					if (OnRunEnter != null)
					{
						OnRunEnter(obj);
					}
				}
				else if (events == Event.Use_skill)
				{
					if (OnRunLeave != null)
					{
						OnRunLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Skill;
					if (OnSkillEnter != null)
					{
						OnSkillEnter(obj);
					}
				}
				break;
			// Skill ends only on Skill_end (to Idle), Death or Faint; Use_skill and movement
			// events are ignored until then.
			case State.Skill:
				if (events == Event.Skill_end)
				{
					if (OnSkillLeave != null)
					{
						OnSkillLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Idle;
					if (OnIdleEnter != null)
					{
						OnIdleEnter(obj);
					}
				}
				else if (events == Event.Death)
				{
					if (OnSkillLeave != null)
					{
						OnSkillLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Death;
					if (OnDeathEnter != null)
					{
						OnDeathEnter(obj);
					}
				}
				else if (events == Event.Faint)
				{
					if (OnSkillLeave != null)
					{
						OnSkillLeave(obj);
					}
					_lastState = _currentState;
					_currentState = State.Faint;
					if (OnFaintEnter != null)
					{
						OnFaintEnter(obj);
					}
				}
				break;
		}
	}
}
