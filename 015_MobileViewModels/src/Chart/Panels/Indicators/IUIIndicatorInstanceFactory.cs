/*
 * Creates the UI-thread instance for one indicator's settings on a panel;
 * UIThreadIndicatorInstanceRepository calls it once for each settings object it does not hold yet.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Indicators;
using Mobile.AlgoModel.Metadata;
using Mobile.ViewModels.Chart.Panels.Indicators.DataSeries;
using System;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	public interface IUIIndicatorInstanceFactory
	{
		IUIThreadIndicatorInstance Create(IUIThreadIndicatorSettings settings, IPanelContext panelContext);
	}
}
