/*
 * Immutable pair of a view model type and an optional parameter object, making up one back stack
 * entry.
 */
#nullable enable
using System;

namespace Mobile.ViewModels.Services.Navigation;

public class BackStackConfigurationItem : IBackStackConfigurationItem
{
    public BackStackConfigurationItem(Type viewModelType, object? viewModelParameter = null)
    {
        ViewModelType = viewModelType;
        ViewModelParameter = viewModelParameter;
    }

    public Type? ViewModelType { get; }

    public object? ViewModelParameter { get; }
}
