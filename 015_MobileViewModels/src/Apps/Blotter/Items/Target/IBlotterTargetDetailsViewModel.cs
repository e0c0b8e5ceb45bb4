/*
 * Details screen opened from a target card. As a navigatable view model it can be navigated to
 * like other screens. It exposes a read-only set of toolbar items and is disposable, so it can
 * release what it holds.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Trade.DataProvider;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Application;
using System.ComponentModel;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.Blotter.Items.Target;

public interface IBlotterTargetDetailsViewModel : INavigatableViewModel, IDisposable
{
    IReadOnlyCollection<IToolbarItemViewModel> ToolbarItems { get; }
}
