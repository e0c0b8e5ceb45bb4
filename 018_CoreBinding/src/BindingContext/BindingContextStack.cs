namespace Core.Binding.BindingContext;

/// <summary>
/// One stack per thread, since views are created on the thread that inflates them.
/// </summary>
public class BindingContextStack<TContext> : IBindingContextStack<TContext>
{
    private readonly ThreadLocal<Stack<TContext>> _stack = new(() => new Stack<TContext>());

    public TContext Current => _stack.Value!.Count == 0 ? default : _stack.Value.Peek();

    public void Push(TContext context)
    {
        _stack.Value!.Push(context);
    }

    public TContext Pop()
    {
        return _stack.Value!.Pop();
    }
}
