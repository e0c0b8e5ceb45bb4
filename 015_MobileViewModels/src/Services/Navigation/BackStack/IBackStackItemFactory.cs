using System;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

public interface IBackStackItemFactory
{
    /// <summary>
    /// Wraps a view model that already exists.
    /// </summary>
    IBackStackItem Create(INavigatableViewModel viewModel);

    /// <summary>
    /// Creates the view model of the given type and initializes it with the parameter.
    /// </summary>
    IBackStackItem Create(Type viewModelType, object parameter);
}
