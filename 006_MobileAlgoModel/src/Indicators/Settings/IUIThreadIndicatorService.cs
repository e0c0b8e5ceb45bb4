/*
 * Declares the UI-thread view of chart indicators: on-chart indicators, indicator groups and main
 * panel height, with events for group sorting and height changes.
 */
using System;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.AlgoModel.Indicators.Settings;

public interface IUIThreadIndicatorService : IDisposable
{
    IRepositoryItems<UIThreadIndicatorSettings> OnChartIndicators { get; }

    IRepositoryItems<UIThreadIndicatorGroup> IndicatorGroups { get; }

    decimal MainPanelHeightPercentage { get; }

    event Action IndicatorGroupsSortingChanged;
    event Action MainPanelHeightPercentageChanged;
}
