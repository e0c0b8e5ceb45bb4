using Mobile.AlgoModel;
using Mobile.Domain.Chart;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	/// <summary>
	/// LineParameters follows the line's style: a style change raises a property change so the
	/// line is redrawn.
	/// </summary>
	public sealed class IndicatorLineViewModel : ViewModel, IIndicatorLineViewModel
	{
		public IndicatorLineViewModel(NumericDataSeries dataSeries, UIThreadLine line, IUIThreadIndicatorInstance indicatorInstance)
		{
			DataSeries = dataSeries;
			Line = line;
			IndicatorInstance = indicatorInstance;
			Line.Updated += OnLineUpdated;
		}

		public IUIThreadIndicatorInstance IndicatorInstance { get; }

		public NumericDataSeries DataSeries { get; }

		public UIThreadLine Line { get; }

		public LineParameters LineParameters => Line.LineParameters;

		private void OnLineUpdated() => RaisePropertyChanged(nameof(LineParameters));

		public override void Dispose()
		{
			Line.Updated -= OnLineUpdated;
			base.Dispose();
		}
	}
}
