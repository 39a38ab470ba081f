/*
 * Lets code without its own component start coroutines on this object, run an action after a delay
 * or run it on the next frame. Each call returns a CoroutineTask bound to this Handler.
 */
using System;
using System.Collections;
using UnityEngine;
using yX.Async;

/// Runs coroutines and delayed calls for code that is not a MonoBehaviour.
public class Handler : jalriNor.Unity.SingletonScript<Handler>
{
    protected override void Awake()
    {
        IsDontDestroy = true;
        base.Awake();
    }

    public CoroutineTask StartCoroutineWrapper(IEnumerator routine)
    {
        return new CoroutineTask(this, routine);
    }

    public CoroutineTask ExecDelay(float delay, Action action)
    {
        return StartCoroutineWrapper(DelayC(new WaitForSeconds(delay), action));
    }

    public CoroutineTask ExecNextFrame(Action action)
    {
        return StartCoroutineWrapper(DelayC(null, action));
    }

    private IEnumerator DelayC(YieldInstruction wait, Action action)
    {
        // Yielding null waits one frame. WaitForSeconds counts scaled time, so a time scale of
        // zero holds a delayed action back.
        yield return wait;
        action();
    }
}
