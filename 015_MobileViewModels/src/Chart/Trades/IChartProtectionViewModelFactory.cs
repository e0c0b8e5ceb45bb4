using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Trades
{
	/// <summary>
	/// Creates the view model of a stop loss or take profit line of a trade on a panel.
	/// </summary>
	public interface IChartProtectionViewModelFactory<in TProtection>
	{
		IChartProtectionViewModel Create(TProtection protection, IEntryPriceValidatableValueSource entryPriceValidatableValueSource,
			IPanelContext panelContext);
	}
}
