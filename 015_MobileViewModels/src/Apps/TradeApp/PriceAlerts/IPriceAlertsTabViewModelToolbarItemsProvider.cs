/*
 * Supplies a price alerts tab's toolbar items, and the holder must dispose it.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts
{
	public interface IPriceAlertsTabViewModelToolbarItemsProvider : IDisposable
	{
		IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
	}
}
