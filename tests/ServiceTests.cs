/*
 * Each test builds a fresh TestGame, which clears the PlayerLoop and PlayerPrefs and starts a
 * GameContext, then takes the service request factory from its container. Requests are chained as
 * Create, SetAnswer, an optional OnComplete, then Execute. The answers are checked straight after
 * Execute, with no frames stepped, so each one must arrive synchronously. GarageState is static
 * and shared between tests, so tests set it before use and clear it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Framework.View;
using Svelto.ServiceLayer;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    static IServiceRequestFactory Factory()
    {
        return new TestGame().Get<IServiceRequestFactory>();
    }

    [Fact]
    public void ReadyCheckAnswersTrueAtOnce()
    {
        bool? ready = null;
        // ready stays null unless the answer fires, and Assert.True fails on a null bool?, so this
        // proves the answer ran during Execute.
        Factory().Create<IReadyCheckRequest, float>(1f).SetAnswer(new ServiceAnswer<bool>(r => ready = r, null)).Execute();
        Assert.True(ready);
    }

    [Fact]
    public void AddStructureAndPlainRequestsSucceedAtOnceAndDoNothingWithoutAnswer()
    {
        IServiceRequestFactory factory = Factory();
        int succeeded = 0;
        ServiceAnswer answer = new ServiceAnswer(() => succeeded++, null);
        factory.Create<IAddStructureRequest, Fabricator>(new Fabricator()).SetAnswer(answer).Execute();
        factory.Create<IPayloadInjectable, ServicePayload>(new ServicePayload()).SetAnswer(answer).Execute();
        // Both requests without an answer must execute without throwing and must not touch the
        // shared counter, which is why the expected count is 2 and not 4.
        factory.Create<IAddStructureRequest, Fabricator>(new Fabricator()).Execute();
        factory.Create<IPayloadInjectable, ServicePayload>(new ServicePayload()).Execute();
        Assert.Equal(2, succeeded);
    }

    [Fact]
    public void RepairDamagedCubesClearsTheHealthPacketAndSucceeds()
    {
        IServiceRequestFactory factory = Factory();
        // A non-null packet is set first so that clearing it to null is observable.
        GarageState.healthPacket = new byte[] { 1 };
        int succeeded = 0;
        factory.Create<IRepairDamagedCubesRequest>().SetAnswer(new ServiceAnswer(() => succeeded++, null)).Execute();
        Assert.Null(GarageState.healthPacket);
        Assert.Equal(1, succeeded);
    }

    [Fact]
    public void CachedUnlockedCubesAnswerACopyAndCompleteTheTask()
    {
        IServiceRequestFactory factory = Factory();
        GarageState.unlockedCubes = new List<uint> { 3, 5 };
        List<uint> cubes = null;
        bool? completed = null;
        ILoadUnlockedCubesRequest request = factory.Create<ILoadUnlockedCubesRequest>();
        request.SetAnswer(new ServiceAnswer<List<uint>>(c => cubes = c, null));
        request.OnComplete(ok => completed = ok);
        request.Execute();
        // Resets the static cache for later tests; cubes already holds what was answered.
        GarageState.unlockedCubes = null;

        // Assert.Equal compares the lists element by element, not by reference.
        Assert.Equal(new List<uint> { 3, 5 }, cubes);
        Assert.True(request.isDone);
        Assert.Equal(1f, request.progress);
        Assert.True(completed);
    }

    [Fact]
    public void StandardErrorWindowShowsTheServiceErrorOnTheInfoScreen()
    {
        TestGame game = new TestGame();
        ErrorWindow.ShowStandardErrorWindow(new ServiceBehaviour(ServiceCode.LOAD_BALANCING));
        Assert.Equal(GuiScreens.Info, game.Get<GuiScreenState>().GetCurrentGUIScreen());
        GenericInfoDialogue dialogue = null;
        // The ?? keeps the first GenericInfoDialogue found; if no object has one, dialogue stays
        // null and the next assert throws.
        foreach (GameObject go in PlayerLoop.objects)
            dialogue = dialogue ?? go.GetComponent<GenericInfoDialogue>();
        Assert.Equal(StringTable.Instance.GetBody(ServiceCode.LOAD_BALANCING), dialogue.data.body);
    }

    [Fact]
    public void RankUpShowsOnlyWhenBothRanksArePositiveAndTheNewOneIsHigher()
    {
        TestGame game = new TestGame();
        GuiScreenState state = game.Get<GuiScreenState>();
        RangeUpScreenController rankUp = game.Get<RangeUpScreenController>();
        // The score request's answer comes past a hidden string (RegisterHandlers' key), so the test
        // stores the answer where the request's callback would.
        FieldInfo response = typeof(RangeUpScreenController).GetField("_response", BindingFlags.NonPublic | BindingFlags.Instance);
        // Three rejected cases: an mxr of 0 with a rising rank, a previous rank of 0, and equal
        // ranks; each must leave the current screen at None.
        foreach (LeaderboardScoreAnswer answer in new[] { new LeaderboardScoreAnswer { mxr = 0, previousRank = 2, newRank = 3 },
            new LeaderboardScoreAnswer { mxr = 1, previousRank = 0, newRank = 3 }, new LeaderboardScoreAnswer { mxr = 1, previousRank = 3, newRank = 3 } })
        {
            // The same controller and screen state are reused across iterations, so None after
            // each call means no case opened a screen.
            response.SetValue(rankUp, answer);
            rankUp.ShowLastBattleScore();
            Assert.Equal(GuiScreens.None, state.GetCurrentGUIScreen());
        }

        // The only accepted case: mxr 1 and the rank rising from 2 to 3.
        response.SetValue(rankUp, new LeaderboardScoreAnswer { mxr = 1, previousRank = 2, newRank = 3 });
        rankUp.ShowLastBattleScore();
        Assert.Equal(GuiScreens.LastBattleScore, state.GetCurrentGUIScreen());
        Assert.True(rankUp.RangeUpView.IsActive());
        Assert.Equal(new[] { 2u, 3u }, new[] { rankUp.RangeUpView.previousRank, rankUp.RangeUpView.newRank });
    }
}
