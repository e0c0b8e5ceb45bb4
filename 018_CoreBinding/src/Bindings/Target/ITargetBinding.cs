using Core.Binding.Bindings;

namespace Core.Binding.Bindings.Target;

/// <summary>
/// The target side of a binding: receives source values and reports values changed on the target.
/// </summary>
public interface ITargetBinding : IDisposable
{
    event EventHandler<TargetChangedEventArgs> ValueChanged;

    Type TargetType { get; }

    BindingMode DefaultMode { get; }

    void SetValue(object value);

    /// <summary>
    /// Called once the first value is set, to start listening to the target.
    /// </summary>
    void SubscribeToEvents();
}
