/*
 * Contract for a disposable, change-notifying price line view model that carries its chart
 * colours, its panel context and a nullable Price.
 */
using Core.Tools.Threading.Asserts;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Panels.Lines.PriceLine
{
	public interface IUIThreadPriceLineViewModel : IViewModel, INotifyPropertyChanged, IDisposable
	{
		IChartColorsForUIThreadViewModel ColorsViewModel { get; }
		IPanelContext PanelContext { get; }
		double? Price { get; }
	}
}
