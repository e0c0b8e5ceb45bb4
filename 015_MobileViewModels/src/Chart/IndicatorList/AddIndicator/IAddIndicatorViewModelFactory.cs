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
