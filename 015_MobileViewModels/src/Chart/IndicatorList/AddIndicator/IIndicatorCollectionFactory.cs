/*
 * Supplies the add-indicator screen's data. Grouped item view models are built against one chart's
 * symbol, screen closing service, indicator service and contexts. A plain list of indicator
 * metadata needs no chart arguments.
 */
using Core.Container;
using Mobile.Domain.Repositories.Collections;
using Mobile.Indicators.Attributes;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;
using Mobile.ViewModels.Extensions;
using Core.Tools.Extensions;
using Mobile.Domain.TestInstrumentation;
using System.Collections.Generic;
using System.Linq;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Context;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public interface IIndicatorCollectionFactory
{
    IList<IAddIndicatorGroupViewModel> CreateGroupedViewModels(ISymbolContext symbolContext, ICloseScreenService closeScreenService, IMainThreadIndicatorService mainThreadIndicatorService, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext);
    IList<IndicatorMetadata> CreatePlainList();
}
