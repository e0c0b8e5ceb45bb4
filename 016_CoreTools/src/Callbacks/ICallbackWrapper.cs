namespace Core.Tools.Callbacks;

/// <summary>
/// A typed callback stored without its message type, so callbacks of several types share a list.
/// </summary>
public interface ICallbackWrapper
{
    void Invoke(object message);
}
