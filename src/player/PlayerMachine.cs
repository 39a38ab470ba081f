/*
 * holds one state object for each PlayerState key, all built up front with the same state system,
 * and switches among them. ChangeState runs the old state's Exit and records the previous key, the
 * previous state and the change time, then calls Enter on the new state. MainLoop is a coroutine
 * that calls Update on the current state once a frame until Stop. Before the first change both the
 * current and last keys read Undifined, and no state is updated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using playerstate;
using Player.state;

namespace player
{
    /// <summary>
    /// the fighter's state machine: one state object a key; the current state is updated each frame of the main loop.
    /// </summary>
    public class PlayerMachine
    {
        /// <summary>
        /// keyed by PlayerState; Add overwrites, so a key added twice keeps its last state.
        /// </summary>
        private Dictionary<PlayerState, AbsAnimationState> states = new Dictionary<PlayerState, AbsAnimationState>();
        private bool running;

        public PlayerState CurrentKey { get; private set; }
        public AbsAnimationState CurrentState { get; private set; }
        public PlayerState LastKey { get; private set; }
        public AbsAnimationState LastState { get; private set; }

        /// <summary>
        /// Time.time of the last change of state.
        /// </summary>
        public float lastChangeTime;

        public PlayerMachine(PlayerStateSystem system)
        {
            Add(PlayerState.None, new None(system));
            Add(PlayerState.Ready, new Ready(system));
            Add(PlayerState.Move, new Move(system));
            Add(PlayerState.Leap, new Leap(system));
            Add(PlayerState.Attacking, new Attacking(system));
            Add(PlayerState.RagePunch, new RagePunch(system));
            Add(PlayerState.Hitted, new HittedState(system));
            Add(PlayerState.Defence, new Defence(system));
            Add(PlayerState.DefenceAutoExit, new DefenceAutoExit(system));
            Add(PlayerState.Dodge, new Dodge(system));
            Add(PlayerState.ClinchMove, new ClinchMove(system));
            Add(PlayerState.BeClinchedMove, new BeClinchedMove(system));
            Add(PlayerState.ClinchTakeDown, new ClinchTakeDown(system));
            Add(PlayerState.SubmissionClinchFailed, new SubmissionClinchFailed(system));
            Add(PlayerState.AggressorSubmissionReady, new AggressorSubmissionReady(system));
            Add(PlayerState.AggressorSubmissionAttack, new AggressorSubmissionAttack(system));
            Add(PlayerState.AggressorSubmissionHitted, new AggressorSubmissionHitted(system));
            Add(PlayerState.AggressorSubmissionFinished, new AggressorSubmissionFinished(system));
            Add(PlayerState.DefenderSubmissionReady, new DefenderSubmissionReady(system));
            Add(PlayerState.DefenderSubmissionAttack, new DefenderSubmissionAttack(system));
            Add(PlayerState.DefenderSubmissionHitted, new DefenderSubmissionHitted(system));
            Add(PlayerState.DefenderSubmissionDefence, new DefenderSubmissionDefence(system));
            Add(PlayerState.DefenderSubmissionAutoExitDefence, new DefenderSubmissionAutoExitDefence(system));
            Add(PlayerState.DefenderSubmissionFinished, new DefenderSubmissionFinished(system));
            Add(PlayerState.GroundSkillA, new GroundSkillEnterA(system));
            Add(PlayerState.GroundSkillB, new GroundSkillB(system));
            Add(PlayerState.GroundFinishedA, new GroundFinishedA(system));
            Add(PlayerState.GroundFinishedB, new GroundFinishedB(system));
            Add(PlayerState.Lose, new Lose(system));
            Add(PlayerState.End, new End(system));
            // Undifined has no entry in the table, so it marks that no state has been entered yet.
            CurrentKey = LastKey = PlayerState.Undifined;
        }

        private void Add(PlayerState key, AbsAnimationState state)
        {
            states[key] = state;
        }

        /// <summary>
        /// updates the current state each frame until Stop.
        /// </summary>
        public IEnumerator MainLoop()
        {
            running = true;
            // running is checked once per frame, so Stop ends the loop at the next frame rather
            // than at once; the enumerator does nothing until something iterates it, such as a
            // Unity coroutine.
            while (running)
            {
                if (CurrentState != null)
                {
                    CurrentState.Update();
                }
                yield return null;
            }
        }

        /// <summary>
        /// leave the current state and enter the state of the key with the arguments.
        /// </summary>
        public void ChangeState(PlayerState key, params object[] args)
        {
            AbsAnimationState next;
            if (!states.TryGetValue(key, out next))
            {
                // an unknown key, such as Undifined, is logged and ignored; the current state
                // keeps running and no time is recorded.
                Debug.LogError("no state " + key);
                return;
            }
            if (CurrentState != null)
            {
                // Exit runs before the keys move, so the old state still counts as current while
                // it cleans up.
                CurrentState.Exit();
            }
            LastKey = CurrentKey;
            LastState = CurrentState;
            CurrentKey = key;
            CurrentState = next;
            // the time is set before Enter, so a state that changes state again inside Enter
            // overwrites both the time and the last key.
            lastChangeTime = Time.time;
            // an explicit null argument array is replaced by an empty one before it reaches Enter.
            next.Enter(args ?? new object[0]);
        }

        public void Stop()
        {
            running = false;
        }
    }
}
