/*
 * Returns the current subscription context id or a fixed invalid id of -1. Increase adds one and
 * wraps from int.MaxValue to 0, so the current id never reaches -1.
 */
using Core.Container;

namespace Mobile.Domain.Symbols.Quotes;

[Export(instanceKind: InstanceKind.Single, keyType: typeof(ISubscriptionContextIdProvider))]
public class SubscriptionContextIdProvider : ISubscriptionContextIdProvider
{
    private int _currentContextId;

    public int GetContextId()
    {
        return _currentContextId;
    }
    
    public int GetInvalidContextId()
    {
        return -1;
    }

    public void Increase()
    {
        _currentContextId = _currentContextId == int.MaxValue ? 0 : _currentContextId + 1;
    }
}
