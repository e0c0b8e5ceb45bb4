/*
 * Declares a navigation command with no members of its own; it only gives INavigationCommand a
 * distinct interface for the extended close-filtered-positions screen.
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

public interface INavigateToExtendedCloseFilteredPositionsCommand : INavigationCommand
{
}
