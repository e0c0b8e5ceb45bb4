/*
 * Provides the charts tab toolbar items as a read-only collection and is disposable.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.Charts;

public interface IChartsTabViewModelToolbarItemsProvider : IDisposable
{
    IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
}
