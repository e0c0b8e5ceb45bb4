/*
 * Builds a parameter-value sync service on every call from the settings, UI-thread values and
 * main-thread instance it is given. It adds the one main-thread dispatcher injected into the
 * factory, so every service made here shares that dispatcher.
 */
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Indicators.Parameters;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;

namespace Mobile.AlgoModel.Indicators;

public sealed class SynchronizeIndicatorParameterValuesUIThreadServiceFactory : ISynchronizeIndicatorParameterValuesUIThreadServiceFactory
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;

    public SynchronizeIndicatorParameterValuesUIThreadServiceFactory(IMainThreadDispatcher mainThreadDispatcher)
    {
        _mainThreadDispatcher = mainThreadDispatcher;
    }

    public ISynchronizeIndicatorParameterValuesUIThreadService Create(IUIThreadIndicatorSettings indicatorSettings,
        IUIThreadParameterValues uiThreadParameterValues, IMainThreadIndicatorInstance mainThreadIndicatorInstance)
    {
        return new SynchronizeIndicatorParameterValuesUIThreadService(indicatorSettings, uiThreadParameterValues,
            mainThreadIndicatorInstance, _mainThreadDispatcher);
    }
}
