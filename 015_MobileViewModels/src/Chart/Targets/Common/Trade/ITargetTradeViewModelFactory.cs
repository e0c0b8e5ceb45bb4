using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade;

public interface ITargetTradeViewModelFactory
{
    /// <summary>
    /// A trade view model for one symbol and one signal, which the caller owns and disposes.
    /// closeScreenService is the chart screen's, when the trade is offered on a chart sheet (null on a
    /// blotter card); analyticSource names where the trade was made for analytics, signalSourceTitle
    /// is the shown name of the signal's provider.
    /// </summary>
    ITargetTradeViewModel Create(ISymbolContext symbolContext,
        ITargetTradingDataProvider targetTradingDataProvider,
        ICloseScreenService? closeScreenService,
        TapTradeMode tapTradeMode,
        string analyticSource,
        string signalSourceTitle);
}
