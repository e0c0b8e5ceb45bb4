namespace Core.Binding.Bindings;

/// <summary>
/// Direction of a binding. Every mode but <see cref="OneTime"/> keeps the target updated from the
/// source; the modes that also carry changes reported by the target back to the source are
/// <see cref="OneWay"/>, <see cref="TwoWay"/>, <see cref="TwoWayWithoutUpdatingFromAction"/>, <see cref="OneWayToSource"/>
/// and <see cref="TargetToSource"/>. <see cref="Default"/> takes the mode of the target binding.
/// </summary>
public enum BindingMode
{
    Default,
    OneWay,
    OneWayToSource,
    SourceToTarget,
    TargetToSource,
    TwoWay,
    TwoWayWithoutUpdatingFromAction,
    OneTime
}
