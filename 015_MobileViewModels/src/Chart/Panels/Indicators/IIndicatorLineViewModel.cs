using System;
using Core.Tools.NotifyPropertyChanged;
using Mobile.AlgoModel;
using Mobile.Domain.Chart;
using Mobile.Domain.DataSeries;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	/// <summary>
	/// One line of an indicator on a panel: its values and how it is drawn.
	/// </summary>
	public interface IIndicatorLineViewModel : IViewModel, IDisposable
	{
		IUIThreadIndicatorInstance IndicatorInstance { get; }

		NumericDataSeries DataSeries { get; }

		UIThreadLine Line { get; }

		LineParameters LineParameters { get; }
	}
}
