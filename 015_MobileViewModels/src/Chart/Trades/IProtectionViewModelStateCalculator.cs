/*
 * Maps selection, an optional protection price and modify permission to a
 * ProtectionViewModelState.
 */
using Core.Container;
namespace Mobile.ViewModels.Chart.Trades
{
	public interface IProtectionViewModelStateCalculator
	{
		ProtectionViewModelState GetState(bool isSelected, double? protectionPrice, bool canModifyProtection);
	}
}
