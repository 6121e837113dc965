/*
 * Loads the list of unlocked cube ids and keeps it in the shared GarageState.unlockedCubes, so
 * later runs need no server request. Execute either completes at once from that list or sends the
 * request through the base service. ParseData fills the list from the reply and installs a success
 * callback that completes the same way. Completion marks the task done with full progress, gives
 * the answer a copy of the list, then fires every OnComplete listener with true.
 */
using System.Collections.Generic;
using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class GetUnlockedCubesService : BaseService,
                    IAnswerOnComplete<List<uint>>, ILoadUnlockedCubesRequest
{
    /// <summary>
    /// Listeners added through OnComplete. Complete fires them with true.
    /// </summary>
    private event System.Action<bool> onComplete;

    private bool done;

    private float progressValue;

    public GetUnlockedCubesService()
        : base(ServiceCode.LOAD_UNLOCKED_CUBES)
    {
        _serviceBehaviour = new ServiceBehaviour(
                                       ServiceCode.LOAD_UNLOCKED_CUBES
                                      );
    }

    public IServiceRequest SetAnswer(
        IServiceAnswer<List<uint>> answer
    )
    {
        _answer = answer;
        return this;
    }

    public IAbstractTask OnComplete(System.Action<bool> callback)
    {
        onComplete += callback;
        return this;
    }

    public bool isDone
    {
        get
        {
            return done;
        }
    }

    private void SetDone(bool value)
    {
        done = value;
    }

    public float progress
    {
        get
        {
            return progressValue;
        }
    }

    private void SetProgress(float value)
    {
        progressValue = value;
    }

    public override void Execute()
    {
        // Any non-null list, even an empty one, counts as already loaded, so no request is sent.
        if (GarageState.unlockedCubes != null)
        {
            Complete((_answer as IServiceAnswer<List<uint>>));
        }else
        {
            base.Execute();
        }
    }

    protected override Message SetupMessage()
    {
        Message message =
            Message.Create(StringDecryptor.GetString(-2055317214));

        return message;
    }

    private void Complete(IServiceAnswer<List<uint>> answer)
    {
        SetDone(true);
        SetProgress(1.0f);

        if (answer != null
            && answer.succeed != null)
        {
            answer.succeed(
                      new List<uint>(GarageState.unlockedCubes)
                     );
        }

        if (onComplete != null)
        {
            onComplete(true);
        }
    }

    protected override void
        ParseData(Message message)
    {
        // The reply holds the count at index 0, followed by that many ids from index 1. For
        // example, a count of 2 reads ids at indexes 1 and 2.
        int count       = message.GetInt(0);

        uint offset     = 1;

        // Every reply replaces the shared list rather than appending to it, before the success
        // callback completes the task.
        GarageState.unlockedCubes  =
            new List<uint>(count);

        for (int c = 0; c < count; ++c)
            GarageState.unlockedCubes.Add(message.GetUInt((uint) c + offset));

        _onSuccessCallback = delegate
                {
                    Complete(
                        (_answer
                            as 
                            IServiceAnswer<
                                List
                                    <uint>>
                        )
                    );

                    return;
                };
    }
}
