using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Trades
{
	/// <summary>
	/// Creates the entry line view model of a trade on a panel.
	/// </summary>
	public interface IEntryPriceViewModelFactory<out TEntryPriceViewModel, in TTrade>
	{
		TEntryPriceViewModel Create(TTrade trade, IPanelContext panelContext, IEntryPriceValidatableValueSource entryPriceValidatableValueSource);
	}
}
