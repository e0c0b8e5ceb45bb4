using System;
using Core.Container;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

/// <summary>
/// Screens given by type are taken from the container (each view model is exported as its own
/// type) and initialized with their parameter in the thread zone they belong to. A view model the
/// container shares (a single instance) is not the item's to dispose.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IBackStackItemFactory))]
public class BackStackItemFactory : IBackStackItemFactory
{
    private readonly ExportContainer _container;
    private readonly IThreadZoneAwareInitializationService _threadZoneAwareInitializationService;

    public BackStackItemFactory(ExportContainer container, IThreadZoneAwareInitializationService threadZoneAwareInitializationService)
    {
        _container = container;
        _threadZoneAwareInitializationService = threadZoneAwareInitializationService;
    }

    public IBackStackItem Create(INavigatableViewModel viewModel)
    {
        var backStackItem = new BackStackItem(viewModel.GetType(), null);
        backStackItem.SetViewModel(viewModel);
        return backStackItem;
    }

    public IBackStackItem Create(Type viewModelType, object parameter)
    {
        var backStackItem = new BackStackItem(viewModelType, parameter, !_container.IsShared(viewModelType));
        var viewModel = (INavigatableViewModel)_container.Resolve(viewModelType);
        _threadZoneAwareInitializationService.Initialize(viewModel, parameter);
        backStackItem.SetViewModel(viewModel);
        return backStackItem;
    }
}
