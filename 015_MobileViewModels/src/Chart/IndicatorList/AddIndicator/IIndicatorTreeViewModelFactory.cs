/*
 * Declares the factory behind the add-indicator tree. CreateItemViewModel makes one row for an
 * indicator's metadata and is handed the indicator service, the symbol, frame and JSON contexts
 * and the close-screen service it needs; CreateGroupViewModel puts rows that already exist under
 * one named header, open or closed.
 */
using Core.Container;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public interface IIndicatorTreeViewModelFactory
{
    IIndicatorItemViewModelBase CreateItemViewModel(IMainThreadIndicatorService mainThreadIndicatorService, IndicatorMetadata metadata, ISymbolContext symbolContext, ICloseScreenService closeScreenService, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext);
    IAddIndicatorGroupViewModel CreateGroupViewModel(string name, bool isExpanded, IIndicatorItemViewModelBase[] items);
}
