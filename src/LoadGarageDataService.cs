/*
 * Loads garage slot data from the server, parses the reply into GarageData and mirrors each slot's
 * summary into the shared GarageState. ParseData reads the reply's values by a running index, so
 * the field order must match the reply's layout. Completion is deferred: parsing only stores a
 * success callback, which marks the task done, sets progress to 1, hands the result to the
 * registered answer and fires the OnComplete listeners.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class LoadGarageDataService : BaseService, IAnswerOnComplete<GarageData>, IServiceResponder, IServiceRequest, IAbstractTask, ITask
{
  private event Action<bool> _onCompleteCallback;
  private bool _isDone;
  private float _progress;

  public bool isDone
  {
    get { return _isDone; }
  }

  private void SetDone(bool done)
  {
    _isDone = done;
  }

  public float progress
  {
    get { return _progress; }
  }

  private void SetProgress(float value)
  {
    _progress = value;
  }

  public IAbstractTask OnComplete(Action<bool> onCompleteCallback)
  {
    _onCompleteCallback += onCompleteCallback;
    return this;
  }

  public IServiceRequest SetAnswer(IServiceAnswer<GarageData> answer)
  {
    _answer = answer;
    return this;
  }

  public LoadGarageDataService()
    : base(ServiceCode.LOAD_GARAGE_DATA)
  {
  }

  protected override Message SetupMessage()
  {
    Message message = Message.Create(StringDecryptor.GetString(-2055316975));
    return message;
  }

  protected override void ParseData(Message message)
  {
    GarageData garageData = new GarageData();
    uint index = 0;
    // Layout: slot count, highest index, then per slot its name, tier, cube count, reward flag,
    // sunk-cube pair count, that many key and value pairs, and class.
    uint slotCount = message.GetUInt(index++);
    uint highestIndex = message.GetUInt(index++);
    // Replaces the shared array with a single entry each time a reply is parsed.
    GarageState.highestIndices = new uint[1]
    {
      highestIndex
    };
    garageData.highestIndex = highestIndex;
    List<GarageSlotDependency> garageSlotDependencyList = new List<GarageSlotDependency>();
    for (uint slotIndex = 0; slotIndex < slotCount; ++slotIndex)
    {
      GarageSlotDependency garageSlotDependency = new GarageSlotDependency(slotIndex);
      garageSlotDependency.name = message.GetString(index++);
      garageSlotDependency.robotTier = message.GetUInt(index++);
      garageSlotDependency.numberCubes = message.GetUInt(index++);
      garageSlotDependency.canBeRewarded = message.GetBoolean(index++);
      Dictionary<uint, uint> sunkCubes = new Dictionary<uint, uint>();
      uint sunkCubeCount = message.GetUInt(index++);
      for (uint i = 0; i < sunkCubeCount; ++i)
        sunkCubes.Add(message.GetUInt(index++), message.GetUInt(index++));
      garageSlotDependency.sunkCubes = sunkCubes;
      garageSlotDependency.roboClass = (RobotClass) message.GetInt(index++);
      garageSlotDependencyList.Add(garageSlotDependency);
      GarageSlotData data = new GarageSlotData();
      // An existing slot entry is reused, so fields this reply does not set keep their values;
      // slots absent from the reply stay in GarageState.
      if (GarageState.slotData.ContainsKey(slotIndex))
        data = GarageState.slotData[slotIndex];
      data.name = garageSlotDependency.name;
      data.robotTier = garageSlotDependency.robotTier;
      data.numberCubes = garageSlotDependency.numberCubes;
      data.roboclass = garageSlotDependency.roboClass;
      GarageState.slotData[slotIndex] = data;
    }
    garageData.garageSlotDependencies = garageSlotDependencyList;
    _onSuccessCallback = () =>
    {
      IServiceAnswer<GarageData> serviceAnswer = _answer as IServiceAnswer<GarageData>;
      SetDone(true);
      SetProgress(1f);
      if (serviceAnswer != null && serviceAnswer.succeed != null)
        serviceAnswer.succeed(garageData);
      if (_onCompleteCallback != null)
        _onCompleteCallback(true);
    };
  }
}
