namespace Core.Binding.BindingContext;

/// <summary>
/// The binding contexts currently creating views, innermost last, so that views created during an
/// inflate can find the context that inflates them.
/// </summary>
public interface IBindingContextStack<TContext>
{
    TContext Current { get; }

    void Push(TContext context);

    TContext Pop();
}
