/*
 * Carries the value a target reported when it changed.
 */
namespace Core.Binding.Bindings.Target;

public class TargetChangedEventArgs : EventArgs
{
    public TargetChangedEventArgs(object value)
    {
        Value = value;
    }

    public object Value { get; }
}
