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
