/*
 * A single shared exported factory that creates indicator line view models. Each Create call
 * returns a new IndicatorLineViewModel built from the given series, line and instance, and the
 * factory keeps no state between calls.
 */
using System;
using Core.Container;
using Mobile.Domain.DataSeries;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	[Export(InstanceKind.Single, typeof(IIndicatorLineViewModelFactory))]
	public class IndicatorLineViewModelFactory : IIndicatorLineViewModelFactory
	{
		public IIndicatorLineViewModel Create(NumericDataSeries dataSeries, Mobile.AlgoModel.UIThreadLine line, IUIThreadIndicatorInstance uiThreadIndicatorInstance)
		{
			return new IndicatorLineViewModel(dataSeries, line, uiThreadIndicatorInstance);
		}
	}
}
