/*
 * Answers questions about the back stack that is currently live on the main thread. It checks for
 * either an exact view model type or any type assignable to one of several given types.
 */
using System;
using System.Linq;
using Core.Container;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.ViewModels.Services.Navigation;

/// <inheritdoc />
[Export(typeof(IBackStackInformationService))]
public sealed class BackStackInformationService : IBackStackInformationService
{
    private readonly IMainThreadBackStack _mainThreadBackStack;

    public BackStackInformationService(IMainThreadBackStack mainThreadBackStack)
    {
        _mainThreadBackStack = mainThreadBackStack;
    }

    /// <summary>
    /// Compares with plain type equality, so derived view models do not match.
    /// </summary>
    public bool ContainsExactType(Type viewModel)
    {
        return _mainThreadBackStack.MainThreadBackStack.Any(item => item.ViewModelType == viewModel);
    }

    /// <summary>
    /// Matches an item whose type is, derives from, or implements any of the given types. An empty
    /// argument list always gives false.
    /// </summary>
    public bool ContainsAnyAssignableType(params Type[] viewModelTypes)
    {
        return _mainThreadBackStack.MainThreadBackStack
            .Any(backStackItem => viewModelTypes.Any(viewModelType => viewModelType.IsAssignableFrom(backStackItem.ViewModelType)));
    }
}
