/*
 * Creates the drawings list view model for one chart from its main-thread drawing repository,
 * period context and JSON context. Each call returns a new disposable instance that belongs to the
 * caller.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Analytic;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Validation;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Services.Navigation;
using System;

namespace Mobile.ViewModels.Chart.Drawings;

public interface IDrawingCollectionViewModelFactory
{
    IDrawingCollectionViewModel Create(IMainThreadDrawingRepository mainThreadDrawingRepository, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext);
}
