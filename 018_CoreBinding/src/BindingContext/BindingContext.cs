using Core.Binding.Bindings;

namespace Core.Binding.BindingContext;

public class BindingContext : IBindingContext, IDataContextConsumer
{
    private readonly List<IBinding> _bindings = new();
    private object _dataContext;

    public BindingContext(object source = null)
    {
        _dataContext = source;
    }

    public event EventHandler DataContextChanged;

    public object DataContext
    {
        get => _dataContext;
        set
        {
            if (ReferenceEquals(_dataContext, value))
                return;

            _dataContext = value;
            OnDataContextChange();
        }
    }

    /// <summary>
    /// On until a binding behavior that is done with the view turns it off: the Android context
    /// moves its bindings to a new data context only while this is set.
    /// </summary>
    public bool RaiseOnDataContextChange { get; set; } = true;

    public void RegisterBinding(IBinding binding)
    {
        if (binding == null)
            throw new ArgumentNullException(nameof(binding));

        _bindings.Add(binding);
    }

    public void ClearAllBindings()
    {
        // Copied first: disposing a binding may clear or register others.
        var bindings = _bindings.ToArray();
        _bindings.Clear();

        foreach (var binding in bindings)
            binding.Dispose();
    }

    /// <summary>
    /// Moves every registered binding to the new data context, then raises DataContextChanged when
    /// <see cref="RaiseOnDataContextChange"/> is set.
    /// </summary>
    protected virtual void OnDataContextChange()
    {
        var dataContext = _dataContext;
        foreach (var binding in _bindings.ToArray())
            binding.DataContext = dataContext;

        if (RaiseOnDataContextChange)
            DataContextChanged?.Invoke(this, EventArgs.Empty);
    }
}
