// Stand-in for Svelto.Tasks' TaskRunner: runs enumerators a step a frame from the player loop, honouring
// WaitForSeconds and nested enumerators.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class TaskRunner
{
    static TaskRunner _instance;

    readonly List<Stack<IEnumerator>> _tasks = new List<Stack<IEnumerator>>();
    readonly Dictionary<Stack<IEnumerator>, float> _waits = new Dictionary<Stack<IEnumerator>, float>();

    public static TaskRunner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TaskRunner();
                PlayerLoop.cleared += () =>
                {
                    _instance._tasks.Clear();
                    _instance._waits.Clear();
                };
            }
            return _instance;
        }
    }

    public void Run(IEnumerable task)
    {
        Run(task.GetEnumerator());
    }

    /// <summary>Starts the task; its first step runs on the next frame.</summary>
    public void Run(IEnumerator task)
    {
        Stack<IEnumerator> stack = new Stack<IEnumerator>();
        stack.Push(task);
        _tasks.Add(stack);
        PlayerLoop.AddFrameCallback(Step);
    }

    void Step()
    {
        foreach (Stack<IEnumerator> stack in _tasks.ToArray())
        {
            if (StepTask(stack))
                continue;
            _tasks.Remove(stack);
            _waits.Remove(stack);
        }
    }

    /// <summary>Advances one task by a frame; false once it has ended.</summary>
    bool StepTask(Stack<IEnumerator> stack)
    {
        float until;
        if (_waits.TryGetValue(stack, out until))
        {
            if (Time.time < until)
                return true;
            _waits.Remove(stack);
        }
        while (stack.Count > 0)
        {
            IEnumerator top = stack.Peek();
            if (!top.MoveNext())
            {
                stack.Pop();
                continue;
            }
            object current = top.Current;
            WaitForSeconds wait = current as WaitForSeconds;
            if (wait != null)
            {
                _waits[stack] = Time.time + wait.seconds;
                return true;
            }
            IEnumerator nested = current as IEnumerator ?? (current is IEnumerable ? ((IEnumerable)current).GetEnumerator() : null);
            if (nested != null)
            {
                stack.Push(nested);
                continue;
            }
            return true;
        }
        return false;
    }
}
