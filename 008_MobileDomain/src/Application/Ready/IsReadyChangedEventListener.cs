
/*
 * Adapts a delegate to the ready-changed listener interface and passes it the provider whose
 * status changed.
 */
namespace Mobile.Domain.Application.Ready;

public class IsReadyChangedEventListener : IIsReadyChangedListener
{
    private readonly Action<IReadyStatusProvider> _action;

    public IsReadyChangedEventListener(Action<IReadyStatusProvider> action)
    {
        _action = action;
    }


    public void OnIsReadyChanged(IReadyStatusProvider sender)
    {
        _action.Invoke(sender);
    }
}
