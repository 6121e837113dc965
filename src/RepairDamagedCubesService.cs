/*
 * Service request that sends no message: Execute clears GarageState.healthPacket and immediately
 * reports success through the answer given to SetAnswer.
 */
using UnityEngine;
using Svelto.ServiceLayer;

internal sealed class RepairDamagedCubesService : Services.Web.BaseService, IRepairDamagedCubesRequest, IAnswerOnComplete, IServiceRequest
{
    public RepairDamagedCubesService() : base(ServiceCode.REPAIR_DAMAGED_CUBES)
    {}

    public IServiceRequest SetAnswer(IServiceAnswer answer)
    {
        _answer = answer;
        return this;
    }

    public override void Execute()
    {
        GarageState.healthPacket = null;
        // ParseData is called directly with null, and its argument is not read.
        ParseData(null);
    }

    protected override PlayerIOClient.Message SetupMessage()
    {
        return null;
    }

    protected override void ParseData(PlayerIOClient.Message msg)
    {
        var answer = _answer as IServiceAnswer;
        // Without an answer or a succeed callback, nothing is reported.
        if (answer != null && answer.succeed != null)
            answer.succeed();
    }
}
