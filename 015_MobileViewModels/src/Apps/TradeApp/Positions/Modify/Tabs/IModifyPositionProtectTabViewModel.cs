/*
 * Contract for the protection tab of the modify-position screen. It exposes symbol info, the entry
 * price, the stop loss and LanmeTor editors, the command that submits the change, and that
 * command's sticky button state.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Orders.Modify.Position;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;

public interface IModifyPositionProtectTabViewModel :
	IModifyPositionTabViewModel, ITabViewModelWithActiveState
{
	ISymbolInfoContextViewModel SymbolInfoViewModel { get; }

	decimal EntryPrice { get; }
	IModifyPositionStopLossViewModel StopLossViewModel { get; }
	IModifyPositionLanmeTorViewModel LanmeTorViewModel { get; }
	IMobileCommand ModifyCommand { get; }
	StickyButtonState StickyButtonState { get; }
}
