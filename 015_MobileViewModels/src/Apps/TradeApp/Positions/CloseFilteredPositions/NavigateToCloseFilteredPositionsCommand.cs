/*
 * Opens the screen for closing the positions that match a filter, as a navigation command. The
 * constructor stores a position filter and a view model factory. On each execution the factory
 * builds a new view model from that same filter, and the result is pushed onto the navigation
 * service.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

[Export(InstanceKind.Transient, typeof(INavigateToCloseFilteredPositionsCommand))]
public class NavigateToCloseFilteredPositionsCommand : NavigationCommandBase, INavigateToCloseFilteredPositionsCommand
{
    /// <summary>
    /// Builds the destination view model from a filter, so each navigation gets a new instance.
    /// </summary>
    private readonly Func<IRepositoryItemsFilter<IPosition>, ICloseFilteredPositionsViewModel>
        _closeFilteredPositionsViewModelFactory;

    /// <summary>
    /// Handed unchanged to every view model this command creates, so they all work on this one
    /// filter instance.
    /// </summary>
    private readonly IRepositoryItemsFilter<IPosition> _repositoryItemsFilter;

    public NavigateToCloseFilteredPositionsCommand(IRepositoryItemsFilter<IPosition> repositoryItemsFilter,
        Func<IRepositoryItemsFilter<IPosition>, ICloseFilteredPositionsViewModel>
            closeFilteredPositionsViewModelFactory, IUIBackStackMainThreadEventSource uiBackStackMainThreadEventSource,
        INavigationService navigationService) : base(uiBackStackMainThreadEventSource, navigationService, true, false)
    {
        _repositoryItemsFilter = repositoryItemsFilter;
        _closeFilteredPositionsViewModelFactory = closeFilteredPositionsViewModelFactory;
    }

    protected override void ExecuteNavigation()
    {
        // The factory is invoked here rather than in the constructor, so executing twice pushes
        // two separate view models.
        NavigationService.Push(_closeFilteredPositionsViewModelFactory.Invoke(_repositoryItemsFilter));
    }
}
