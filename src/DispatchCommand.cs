/*
 * Holds a capture snapshot given as a payload and, when executed, passes that snapshot's data to
 * the injected dispatcher.
 */
using Svelto.IoC;

internal sealed class DispatchCommand : Command, ICommand
{
  private CaptureSnapshot _snapshot;
  private CommandDispatcher _dispatcher;

  [Inject]
  public CommandDispatcher Dispatcher
  {
    private get { return _dispatcher; }
    set { _dispatcher = value; }
  }

  public Command WithPayload<T>(T payload)
  {
    // Execute reads this field, so WithPayload must receive a CaptureSnapshot first; any other
    // payload type leaves the field null.
    _snapshot = (object) payload as CaptureSnapshot;
    return this;
  }

  public void Execute()
  {
    Dispatcher.Dispatch(_snapshot.data);
  }
}
