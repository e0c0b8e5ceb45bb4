using Core.Binding.Core;
using Core.Tools.Cancellation;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs
{
	/// <summary>
	/// Members use default numbering, so reordering them changes their integer values.
	/// </summary>
	public enum ModifyPositionTabs
	{
		Modify,
		Protect,
		Details,
		Chart,
		// The deep links name the stop loss and take profit tab this way.
		TpAndSl = Protect
	}
}
