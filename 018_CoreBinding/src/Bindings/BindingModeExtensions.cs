namespace Core.Binding.Bindings;

internal static class BindingModeExtensions
{
    public static bool UpdatesTargetOnSourceChange(this BindingMode mode)
        => mode != BindingMode.OneTime;

    // OneWay too: the app binds its text fields and check boxes OneWay (BindTextWithValidation, BindChecked) and
    // reads what the user typed or checked from its view models; a target that reports no change is not affected.
    public static bool UpdatesSourceOnTargetChange(this BindingMode mode)
        => mode is BindingMode.OneWay or BindingMode.TwoWay or BindingMode.TwoWayWithoutUpdatingFromAction
            or BindingMode.OneWayToSource or BindingMode.TargetToSource;
}
