/*
 * Disposable holder of two tab sets, a light set and a full set. The full set is initialized
 * asynchronously and accepts a cancellation token.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.TradeApp.TradeTabs;

public interface ITradeTabsProvider : IDisposable
{
    ITabViewModel[] LightTabs { get; }
    ITabViewModel[] FullTabs { get; }
    Task InitializeFullTabs(IPublicCancellationToken cancellationToken);
}
