/*
 * Supplies the toolbar items shown on a positions tab as a read-only collection; the provider
 * itself is disposable.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

public interface IPositionsTabViewModelToolbarItemsProvider : IDisposable
{
    IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
}
