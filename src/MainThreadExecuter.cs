/*
 * Lets any thread queue work for Unity's main thread. AddTask enqueues under a lock, and the
 * component's FixedUpdate dequeues and runs at most one task per fixed step. The Task classes wrap
 * either an action with its argument, or a function whose result is handed straight to a callback
 * during the same Execute.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization.Formatters.Binary;

 public class MainThreadExecuter : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance of this component and every caller share one queue.
    /// </summary>
    private static readonly Queue<IExecutable> _executableTasks = new Queue<IExecutable>();
    private static readonly object _syncObject = new object();

    public static void AddTask(IExecutable exe)
    {
        lock (_syncObject)
        {
            _executableTasks.Enqueue(exe);
        }
    }

    private void FixedUpdate()
    {
        IExecutable exe = null;
        // Only the dequeue is locked, and the task runs outside it, so a slow task never blocks
        // threads calling AddTask.
        lock (_syncObject)
        {
            if (_executableTasks.Count > 0)
                exe = _executableTasks.Dequeue();
        }

        if (exe != null)
            exe.Execute();
    }
}

 public class Task<T> : IExecutable
{
    readonly Action<T> _action;
    readonly T _param;

    public Task(Action<T> action, T param)
    {
        _param = param;
        _action = action;
    }

    public void Execute()
    {
        _action(_param);
    }
}

 public class Task<T, TResult> : IExecutable
{
    readonly Func<T, TResult> _func;
    readonly Action<TResult> _callback;
    readonly T _param;

    public Task(Func<T, TResult> func, T param, Action<TResult> callback)
    {
        _param = param;
        _func = func;
        _callback = callback;
    }

    public void Execute()
    {
        var result = _func(_param);
        _callback(result);
    }
}
