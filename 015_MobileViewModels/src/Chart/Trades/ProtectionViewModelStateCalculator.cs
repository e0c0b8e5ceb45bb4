/*
 * Maps a protection's selection, price and ability to be modified to one of five display states.
 */
using Core.Container;

namespace Mobile.ViewModels.Chart.Trades
{
	[Export(Is.Singleton, typeof (IProtectionViewModelStateCalculator))]
	public class ProtectionViewModelStateCalculator : IProtectionViewModelStateCalculator
	{
		/// <summary>
		/// Selection is checked first. Selected with a price but not modifiable gives
		/// InvalidExpanded, and unselected with no price gives NotExistedNotVisible.
		/// canModifyProtection is checked only when the protection is selected and has a price.
		/// </summary>
		public ProtectionViewModelState GetState(bool isSelected, double? protectionPrice, bool canModifyProtection)
		{
			if (isSelected)
			{
				if (!protectionPrice.HasValue)
				{
					return ProtectionViewModelState.NotExistedVisible;
				}

				if (!canModifyProtection)
				{
					return ProtectionViewModelState.InvalidExpanded;
				}

				return ProtectionViewModelState.Dragging;
			}

			return protectionPrice.HasValue ? ProtectionViewModelState.ExistedVisible : ProtectionViewModelState.NotExistedNotVisible;
		}
	}
}
