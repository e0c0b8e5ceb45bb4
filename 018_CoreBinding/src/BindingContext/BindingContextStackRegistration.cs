using Core.Binding.IoC;

namespace Core.Binding.BindingContext;

/// <summary>
/// Puts a binding context on the registered <see cref="IBindingContextStack{TContext}"/> for the
/// lifetime of the registration; disposing takes it off again.
/// </summary>
public sealed class BindingContextStackRegistration<TContext> : IDisposable
{
    private IBindingContextStack<TContext> _stack;

    public BindingContextStackRegistration(TContext context)
    {
        _stack = Mvx.Resolve<IBindingContextStack<TContext>>();
        _stack.Push(context);
    }

    public void Dispose()
    {
        _stack?.Pop();
        _stack = null;
    }
}
