using Core.Binding.Bindings;

namespace Core.Binding.BindingContext;

/// <summary>
/// Holds the data context of a view and the bindings applied to it. A new data context is passed to
/// every registered binding.
/// </summary>
public interface IBindingContext
{
    event EventHandler DataContextChanged;

    object DataContext { get; set; }

    /// <summary>
    /// Whether a change of <see cref="DataContext"/> raises <see cref="DataContextChanged"/>.
    /// </summary>
    bool RaiseOnDataContextChange { get; set; }

    void RegisterBinding(IBinding binding);

    /// <summary>
    /// Disposes every registered binding and forgets them.
    /// </summary>
    void ClearAllBindings();
}
