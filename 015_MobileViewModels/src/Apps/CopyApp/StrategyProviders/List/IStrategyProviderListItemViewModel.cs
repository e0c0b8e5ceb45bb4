/*
 * Contract of one entry in the strategy lists. It exposes the provider's Id, its favourite state,
 * the chart and main-details view models, and commands to share the provider, toggle its favourite
 * status and open its details, all with property change notification.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.Filter;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;
using Core.Tools.Extensions;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

public interface IStrategyProviderListItemViewModel : INotifyPropertyChanged, IDisposable
{
    long Id { get; }
    bool IsFavorite { get; }
    /// <summary>
    /// The favourites tab creates its items with the factory flag set to true, and the strategies
    /// tab with false.
    /// </summary>
    bool IsOnFavoritesList { get; }
    IRoiChartViewModel RoiChartViewModel { get; }
    IStrategyProviderMainDetailsViewModel MainDetailsViewModel { get; }
    IMobileCommand ShareCommand { get; }
    IMobileCommand ToggleIsFavoriteStatusCommand { get; }
    IMobileCommand ShowDetailsCommand { get; }
}
