/*
 * While no machines are active, checks once a minute for a file whose path comes from
 * StringDecryptor, and quits the application if the file exists.
 */
using System.IO;
using UnityEngine;

internal sealed class ExitFlagWatcher : Framework.Tick.ITickable
{
    private CubeRegistry _cubeRegistry;
    private float _timer;
    private readonly float _interval = 60;

    [Svelto.IoC.Inject]
    internal CubeRegistry CubeRegistry
    {
        private get { return _cubeRegistry; }
        set { _cubeRegistry = value; }
    }

    public void Tick(float deltaTime)
    {
        if (!HasNoActiveMachines())
        {
            // Returning here keeps _timer unchanged, so time spent with active machines is neither
            // counted nor discarded.
            return;
        }
        _timer += deltaTime;

        if (_timer >= _interval)
        {
            if (TestIfDirtyExitFileExists())
                QuitApplication();
            // The timer resets only after a check, so with a deltaTime of 0.5 the file is tested
            // every 120 ticks.
            _timer = 0;
        }
    }

    bool HasNoActiveMachines()
    {
        return CubeRegistry.GetActiveMachines().Count == 0;
    }

    bool TestIfDirtyExitFileExists()
    {
        return System.IO.File.Exists(StringDecryptor.GetString(-2055332459));
    }

    void QuitApplication()
    {
        Print.Log(StringDecryptor.GetString(-2055332432));
        UnityEngine.Application.Quit();
    }
}
