/*
 * Lets code on any thread hand actions to Unity's main thread: they are appended to one static
 * queue and run by the Update of a single persistent dispatcher object, created automatically at
 * startup. Every Enqueue variant takes the same lock on that queue and appends, whether written as
 * a lock statement or as explicit Monitor calls, so they behave identically and can be mixed.
 * Update drains the queue under that lock each frame, running actions in the order they were
 * added.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class MainThreadDispatcher : MonoBehaviour
{
    /// <summary>
    /// Set by Initialize; the null check there keeps a second host object from being created.
    /// </summary>
    private static MainThreadDispatcher instance;

    /// <summary>
    /// The queue is also the lock object, so every reader and writer must lock on it.
    /// </summary>
    private static Queue<Action> pendingActions = new Queue<Action>();

    /// <summary>
    /// Unity calls this on its own at startup, so callers never need to create the dispatcher
    /// before enqueuing.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    private static void Initialize()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("UnityMainThreadDispatcher");
            instance = obj.AddComponent<MainThreadDispatcher>();
            // Keeps the host object, and with it the per-frame draining, alive across scene loads.
            UnityEngine.Object.DontDestroyOnLoad(obj);
        }
    }

    /// <summary>
    /// Only appends; the action runs on the main thread during a later Update. A null action is
    /// accepted here and throws when Update invokes it.
    /// </summary>
    public static void EnqueueLocked(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    public static void Enqueue(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    /// <summary>
    /// The expanded form of a lock statement: flag turns true only once the lock is held, so
    /// finally releases it only when it was taken.
    /// </summary>
    public static void EnqueueMonitored(Action action)
    {
        Queue<Action> queue = pendingActions;
        bool flag = default(bool);
        try
        {
            Monitor.Enter(queue, ref flag);
            pendingActions.Enqueue(action);
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(queue);
            }
        }
    }

    public static void EnqueueSynchronized(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    /// <summary>
    /// Runs while holding the lock, so other threads enqueuing meanwhile wait until the drain ends;
    /// an action that enqueues from inside re-enters the lock and is run in the next frame's pass.
    /// </summary>
    private void Update()
    {
        lock (pendingActions)
        {
            int count = pendingActions.Count;
            while (count-- > 0)
            {
                // If an action throws, the lock is released and the rest stay queued until the
                // next frame.
                pendingActions.Dequeue()();
            }
        }
    }

    public static void EnqueueSafe(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    public static void EnqueueGuarded(Action action)
    {
        Queue<Action> queue = pendingActions;
        bool flag = default(bool);
        try
        {
            Monitor.Enter(queue, ref flag);
            pendingActions.Enqueue(action);
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(queue);
            }
        }
    }

    public static void EnqueueAtomic(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    public static void EnqueueQueued(Action action)
    {
        Queue<Action> queue = pendingActions;
        bool flag = default(bool);
        try
        {
            Monitor.Enter(queue, ref flag);
            pendingActions.Enqueue(action);
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(queue);
            }
        }
    }

    public static void EnqueueBuffered(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    public static void EnqueueStaged(Action action)
    {
        Queue<Action> queue = pendingActions;
        bool flag = default(bool);
        try
        {
            Monitor.Enter(queue, ref flag);
            pendingActions.Enqueue(action);
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(queue);
            }
        }
    }

    public static void EnqueuePending(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    public static void EnqueueItem(Action action)
    {
        Queue<Action> queue = pendingActions;
        bool flag = default(bool);
        try
        {
            Monitor.Enter(queue, ref flag);
            pendingActions.Enqueue(action);
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(queue);
            }
        }
    }

    public static void EnqueueEntry(Action action)
    {
        Queue<Action> queue = pendingActions;
        bool flag = default(bool);
        try
        {
            Monitor.Enter(queue, ref flag);
            pendingActions.Enqueue(action);
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(queue);
            }
        }
    }

    public static void EnqueueTask(Action action)
    {
        Queue<Action> queue = pendingActions;
        bool flag = default(bool);
        try
        {
            Monitor.Enter(queue, ref flag);
            pendingActions.Enqueue(action);
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(queue);
            }
        }
    }

    public static void EnqueueWork(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    public static void EnqueueCallback(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    public static void EnqueueDeferred(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    public static void EnqueueScheduled(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    public static void EnqueueRequested(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }

    /// <summary>
    /// Same as every other variant: only appends, running later on the main thread.
    /// </summary>
    public static void EnqueueAppended(Action action)
    {
        lock (pendingActions)
        {
            pendingActions.Enqueue(action);
        }
    }
}
