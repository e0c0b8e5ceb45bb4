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
