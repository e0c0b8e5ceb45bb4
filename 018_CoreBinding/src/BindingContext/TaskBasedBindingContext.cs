namespace Core.Binding.BindingContext;

/// <summary>
/// Binding context that delivers data context changes on the synchronization context it was created
/// on (the UI thread of the platform), so the data context may be set from any thread. Without a
/// synchronization context changes are delivered at once.
/// </summary>
public class TaskBasedBindingContext : BindingContext
{
    private readonly SynchronizationContext _synchronizationContext;

    public TaskBasedBindingContext() : this(null)
    {
    }

    public TaskBasedBindingContext(object source) : base(source)
    {
        _synchronizationContext = SynchronizationContext.Current;
    }

    protected override void OnDataContextChange()
    {
        if (_synchronizationContext == null || _synchronizationContext == SynchronizationContext.Current)
        {
            base.OnDataContextChange();
            return;
        }

        _synchronizationContext.Post(_ => base.OnDataContextChange(), null);
    }
}
