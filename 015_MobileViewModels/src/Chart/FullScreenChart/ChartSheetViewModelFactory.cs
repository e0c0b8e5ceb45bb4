/*
 * Creates the sheet view models for a full-screen chart. One shared instance holds a delegate
 * supplied by the container, and Create passes its arguments on to that delegate. Each call builds
 * a new ChartSheetViewModel, and the container fills in its remaining constructor services.
 */
using System;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// Makes the sheets of a full-screen chart; the container fills the sheet view model's services.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IChartSheetViewModelFactory))]
public sealed class ChartSheetViewModelFactory(
    Func<INavigatableViewModel, IMainThreadIndicatorService, IMainThreadDrawingRepository, IThreadSafeChartContext,
        IChartFramePeriodContext, IChartJsonContext, ISymbolContext, ChartSheetViewModel> chartSheetViewModelFactory)
    : IChartSheetViewModelFactory
{
    public IChartSheetViewModel Create(INavigatableViewModel navigatableViewModelToClose, IThreadSafeChartContext threadSafeChartContext,
        IMainThreadIndicatorService mainThreadIndicatorService, IMainThreadDrawingRepository mainThreadDrawingRepository,
        IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext, ISymbolContext symbolContext) =>
        chartSheetViewModelFactory(navigatableViewModelToClose, mainThreadIndicatorService, mainThreadDrawingRepository,
            threadSafeChartContext, chartFramePeriodContext, chartJsonContext, symbolContext);
}
