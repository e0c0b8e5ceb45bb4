namespace Mobile.AlgoModel.Messages;

/// <summary>
/// A message passed between the main-thread (big) side and an algo thread (small side). The
/// strategy kind tells the dispatchers how to treat it; plain messages are Default.
/// </summary>
public abstract class Message
{
    public virtual MessageStrategyKind StrategyKind => MessageStrategyKind.Default;

    public override string ToString()
    {
        return GetType().Name;
    }
}
