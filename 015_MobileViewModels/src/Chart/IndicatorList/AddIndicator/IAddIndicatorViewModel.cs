/*
 * Contract of the add-indicator screen. A settable filter text drives a flat filtered list, and an
 * expandable grouped list sits beside it. Two visibility flags choose between the lists, and a
 * command clears the filter. The screen is navigatable and disposable.
 */
using Core.Binding.Core;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Context;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Validation;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public interface IAddIndicatorViewModel : INavigatableViewModel, IDisposable
{
    string Title { get; }
    string AnalyticScreenId { get; }
    string FilterText { get; set; }
    UIThreadCollection<IIndicatorItemViewModelBase> FilteredIndicators { get; }
    /// <summary>
    /// Each list has its own visibility flag, so a view binds the two flags separately.
    /// </summary>
    bool IsGroupedListVisible { get; }
    bool IsFilteredListVisible { get; }
    IExpandableCollectionAdapter GroupedIndicators { get; }
    IMobileCommand ClearFilterCommand { get; }
}
