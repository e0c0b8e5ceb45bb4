using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview
{
	/// <summary>
	/// Overview tab kinds. Members use default numbering, so reordering them changes their integer
	/// values.
	/// </summary>
	public enum SymbolOverviewTabs
	{
		Overview,
		Positions,
		Orders,
		PriceAlerts,
		History,
		/// <summary>
		/// The overview tab carries the symbol's trade controls.
		/// </summary>
		Trade = Overview
	}
}
