// Stand-in for the PlayerIO client SDK's Unity part that brings callbacks onto the main thread: pushed actions
// run in the next frame of the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerIOClient.Unity
{
    public sealed class MainThreadCaller
    {
        static MainThreadCaller _instance;

        readonly List<Action> _actions = new List<Action>();

        public static MainThreadCaller Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MainThreadCaller();
                    PlayerLoop.cleared += () => _instance._actions.Clear();
                }
                PlayerLoop.AddFrameCallback(_instance.RunActions);
                return _instance;
            }
        }

        public void PushAction(Action action) { _actions.Add(action); }

        void RunActions()
        {
            Action[] actions = _actions.ToArray();
            _actions.Clear();
            foreach (Action action in actions)
                action();
        }
    }
}
