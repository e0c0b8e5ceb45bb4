namespace Core.Tools.Callbacks;

/// <summary>
/// Calls the callback with the message cast to TMessage; a message of another type is an error.
/// </summary>
public sealed class CallbackWrapper<TMessage> : ICallbackWrapper
{
    private readonly Action<TMessage> _callback;

    public CallbackWrapper(Action<TMessage> callback)
    {
        _callback = callback ?? throw new ArgumentNullException(nameof(callback));
    }

    public void Invoke(object message) => _callback((TMessage)message);
}
