/*
 * Declares creation of a UI-thread parameter value synchronising service from indicator settings,
 * UI-thread parameter values and a main-thread indicator instance.
 */
using Mobile.AlgoModel.Indicators.Parameters;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;

namespace Mobile.AlgoModel.Indicators;

public interface ISynchronizeIndicatorParameterValuesUIThreadServiceFactory
{
    ISynchronizeIndicatorParameterValuesUIThreadService Create(
        IUIThreadIndicatorSettings indicatorSettings,
        IUIThreadParameterValues uiThreadParameterValues,
        IMainThreadIndicatorInstance mainThreadIndicatorInstance);
}
