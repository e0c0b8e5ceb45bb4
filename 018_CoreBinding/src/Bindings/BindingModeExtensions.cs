namespace Core.Binding.Bindings;

internal static class BindingModeExtensions
{
    public static bool UpdatesTargetOnSourceChange(this BindingMode mode)
        => mode != BindingMode.OneTime;

    public static bool UpdatesSourceOnTargetChange(this BindingMode mode)
        => mode is BindingMode.TwoWay or BindingMode.TwoWayWithoutUpdatingFromAction
            or BindingMode.OneWayToSource or BindingMode.TargetToSource;
}
