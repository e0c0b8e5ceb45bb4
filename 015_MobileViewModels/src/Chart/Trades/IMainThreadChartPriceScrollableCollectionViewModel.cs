using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Chart.Trades
{
	/// <summary>
	/// Everything on a panel that can be dragged along the price axis (positions, pending orders,
	/// their prototypes, price alerts), kept on the main thread.
	/// </summary>
	public interface IMainThreadChartPriceScrollableCollectionViewModel : IDisposable
	{
		IEnumerable<IChartPriceScrollableViewModel> Items { get; }
		/// <summary>True while more trades exist than the chart shows; the chart then shows a warning image.</summary>
		bool IsWarningImageVisible { get; }
		/// <summary>Tells the user why not every trade is on the chart.</summary>
		global::Core.Binding.Core.IMobileCommand ShowLimitWarningDialogCommand { get; }
	}
}
