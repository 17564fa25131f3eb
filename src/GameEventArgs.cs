/// <summary>
/// Game-level event data: the message given when the event is raised.
/// </summary>
public sealed class GameEventArgs : SeaEventArgs
{
    public GameEventArgs(string message)
    {
        Message = message;
    }

    public string Message { get; private set; }
}
