/*
 * Creates an add-indicator screen tied to one chart's indicator service and its period, JSON and
 * symbol contexts. The result is IDisposable, so its owner disposes it.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Validation;
using System;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public interface IAddIndicatorViewModelFactory
{
    IAddIndicatorViewModel Create(IMainThreadIndicatorService mainThreadIndicatorService, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext, ISymbolContext symbolContext);
}
