/*
 * Details screen for a trading-central target opened from the blotter. All of its behaviour comes
 * from TradingCentralTargetDetailsViewModel, to which every constructor argument except the
 * toolbar provider is forwarded unchanged and in the same order. The only addition is
 * ToolbarItems, read from that provider.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Details;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Trade.DataProvider;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Application;

namespace Mobile.ViewModels.Apps.Blotter.Items.Target;

[Export(InstanceKind.PerDependency, typeof(IBlotterTargetDetailsViewModel))]
public sealed class BlotterTargetDetailsViewModel : TradingCentralTargetDetailsViewModel, IBlotterTargetDetailsViewModel
{
    private readonly IBlotterTargetToolbarItemsProvider _toolbarItemsProvider;

    public BlotterTargetDetailsViewModel(ISymbolContext symbolContext,
                                         ITargetContext<ITradingCentralTarget> targetContext,
                                         Func<string, IImageViewModel> imageViewModelFactory,
                                         ITargetTradeViewModelFactory targetTradeViewModelFactory,
                                         IUserTimeStringWithOffsetProvider userTimeStringWithOffsetProvider,
                                         IBlotterTargetToolbarItemsProvider toolbarItemsProvider,
                                         IOpenedFromFullScreenChartScreensService
                                             openedFromFullScreenChartScreensService,
                                         ITradingCentralTargetTradingDataProviderFactory targetTradingDataProviderFactory)
        : base(symbolContext,
               targetContext,
               imageViewModelFactory,
               targetTradeViewModelFactory,
               userTimeStringWithOffsetProvider,
               openedFromFullScreenChartScreensService,
               targetTradingDataProviderFactory)
    {
        // The provider is the only state this subclass adds to its base.
        _toolbarItemsProvider = toolbarItemsProvider;
    }

    /// <summary>
    /// Expression-bodied, so nothing is cached here and each read returns whatever collection the
    /// provider holds at that moment.
    /// </summary>
    public IReadOnlyCollection<IToolbarItemViewModel> ToolbarItems => _toolbarItemsProvider.TabToolbarItemViewModelCollection;
}
