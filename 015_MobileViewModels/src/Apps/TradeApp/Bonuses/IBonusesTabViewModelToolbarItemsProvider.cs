/*
 * Provides the bonuses tab toolbar items as a read-only collection and is disposable.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.Bonuses
{
    public interface IBonusesTabViewModelToolbarItemsProvider : IDisposable
    {
        IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
    }
}
