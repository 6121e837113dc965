using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A started GameContext on a fresh scene, as the host starts it, and frames stepped as the host steps them.
/// </summary>
internal sealed class TestGame
{
    public const float FrameTime = 1f / 30f;

    public readonly GameContext context;

    /// <summary>Not initialized, the context is created and waits for the test to call OnContextInitialized.</summary>
    public TestGame(bool initialized = true)
    {
        PlayerLoop.Clear();
        PlayerPrefs.DeleteAll();
        context = new GameContext();
        context.OnContextCreated();
        if (initialized)
            context.OnContextInitialized();
    }

    public T Get<T>()
    {
        return context.container.Build<T>();
    }

    public void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
            PlayerLoop.Step(FrameTime);
    }
}
