/*
 * Builds a line view model from one numeric series, its UI-thread line and the owning indicator
 * instance.
 */
using System;
using Core.Container;
using Mobile.Domain.DataSeries;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	public interface IIndicatorLineViewModelFactory
	{
		IIndicatorLineViewModel Create(NumericDataSeries dataSeries, Mobile.AlgoModel.UIThreadLine line, IUIThreadIndicatorInstance uiThreadIndicatorInstance);
	}
}
