/*
 * Opens the extended variant of the close-filtered-positions screen as a navigation command. It
 * mirrors the non-extended command and differs only in which view model interface its factory
 * yields. The filter is captured at construction. On each execution the factory turns that filter
 * into a new view model, which is pushed through the navigation service.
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

[Export(InstanceKind.Transient, typeof(INavigateToExtendedCloseFilteredPositionsCommand))]
public class NavigateToExtendedCloseFilteredPositionsCommand : NavigationCommandBase,
    INavigateToExtendedCloseFilteredPositionsCommand
{
    /// <summary>
    /// Invoked on every execution, not once up front.
    /// </summary>
    private readonly
        Func<IRepositoryItemsFilter<IPosition>, IExtendedCloseFilteredPositionsViewModel>
        _extendedCloseFilteredPositionsViewModelFactory;

    /// <summary>
    /// Passed as-is to each created view model, so every screen opened by this command shares this
    /// filter object.
    /// </summary>
    private readonly IRepositoryItemsFilter<IPosition> _repositoryItemsFilter;

    public NavigateToExtendedCloseFilteredPositionsCommand(IRepositoryItemsFilter<IPosition> repositoryItemsFilter,
        Func<IRepositoryItemsFilter<IPosition>, IExtendedCloseFilteredPositionsViewModel>
            extendedCloseFilteredPositionsViewModelFactory,
        IUIBackStackMainThreadEventSource uiBackStackMainThreadEventSource,
        INavigationService navigationService) : base(uiBackStackMainThreadEventSource, navigationService, true, false)
    {
        _repositoryItemsFilter = repositoryItemsFilter;
        _extendedCloseFilteredPositionsViewModelFactory = extendedCloseFilteredPositionsViewModelFactory;
    }

    protected override void ExecuteNavigation()
    {
        // A fresh view model is built per execution, so repeated execution stacks separate
        // instances.
        NavigationService.Push(
            _extendedCloseFilteredPositionsViewModelFactory.Invoke(_repositoryItemsFilter));
    }
}
