/*
 * Command that shows the victory screen and then hands over to the result flow. Execute runs a
 * ResultCommand first when the cube registry is not ready, then builds the victory screen prefab.
 * It posts a sound event through Fabric and starts a coroutine on TaskRunner. The coroutine waits
 * for the screen's animation to stop, then one more second, before building and executing a
 * ResultHandler.
 */
using System.Collections;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;

internal sealed class VictoryScreenHandler : Command
{
    private CommandFactory commandFactory;

    private CubeRegistry cubeRegistry;

    private GameObjectFactory objectFactory;
    public VictoryScreenHandler()
    {}

    [Inject] public CommandFactory GameState
    {
        private get
        {
            return commandFactory;
        }

        set
        {
            commandFactory = value;
        }
    }

    [Inject] public CubeRegistry TeamRegistry
    {
        private get
        {
            return cubeRegistry;
        }

        set
        {
            cubeRegistry = value;
        }
    }

    [Inject] public GameObjectFactory ObjectFactory
    {
        private get
        {
            return objectFactory;
        }

        set
        {
            objectFactory = value;
        }
    }

    public void Execute()
    {
        // The victory screen is shown either way; the ResultCommand only runs first when the
        // registry is not ready.
        if (!TeamRegistry.IsReady())
        {
            ResultCommand command   =
                GameState.Build<ResultCommand>();

            command.Execute();
        }

        ShowVictoryScreen();
    }

    private void ShowVictoryScreen()
    {
        GameObject      screen   =
            ObjectFactory.Build(Prefabs.Teams.VictoryScreen);

        Fabric.EventManager.Instance.
                            PostEvent(
                                      StringDecryptor.GetString(-2055278419),
                                      Fabric.EventAction.PlaySound
                                     );

        TaskRunner.Instance.Run(
                                WaitForAnimation(screen.animation)
                               );
    }

    private IEnumerator WaitForAnimation(Animation animation)
    {
        // Polls once per frame. If the animation is not playing at the first check, the wait goes
        // straight to the one-second delay.
        while (animation.isPlaying)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1.0f);

        // The ResultHandler is built only after the delay, so it runs after the screen's animation
        // has finished.
        ResultHandler  handler  =
            GameState.Build<ResultHandler>();

        handler.Execute();
    }
}
