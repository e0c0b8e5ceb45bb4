using System.Collections.Generic;
using System.Linq;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Indicators.Parameters;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;

namespace Mobile.AlgoModel.Indicators;

/// <summary>
/// When the parameter values of the settings change (and once at creation), the UI values are
/// updated at once and the running indicator is given a copy of them on the main thread.
/// </summary>
public sealed class SynchronizeIndicatorParameterValuesUIThreadService : ISynchronizeIndicatorParameterValuesUIThreadService
{
    private readonly IUIThreadIndicatorSettings _indicatorSettings;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IMainThreadIndicatorInstance _mainThreadIndicatorInstance;
    private readonly IUIThreadParameterValues _uiThreadParameterValues;
    private bool _isDisposed;

    public SynchronizeIndicatorParameterValuesUIThreadService(IUIThreadIndicatorSettings indicatorSettings,
        IUIThreadParameterValues uiThreadParameterValues,
        IMainThreadIndicatorInstance mainThreadIndicatorInstance,
        IMainThreadDispatcher mainThreadDispatcher)
    {
        _indicatorSettings = indicatorSettings;
        _uiThreadParameterValues = uiThreadParameterValues;
        _mainThreadIndicatorInstance = mainThreadIndicatorInstance;
        _mainThreadDispatcher = mainThreadDispatcher;

        _indicatorSettings.ParameterValuesUpdated += OnParameterValuesUpdated;
        OnParameterValuesUpdated();
    }

    public void Dispose()
    {
        _isDisposed = true;
        _indicatorSettings.ParameterValuesUpdated -= OnParameterValuesUpdated;
    }

    private void OnParameterValuesUpdated()
    {
        // A copy, so later changes of the settings do not reach the main thread unannounced.
        IReadOnlyDictionary<string, object> values = _indicatorSettings.ParameterValues.ToDictionary(pair => pair.Key, pair => pair.Value);
        _uiThreadParameterValues.Update(values);

        _mainThreadDispatcher.ExecuteAsync(() =>
        {
            if (!_isDisposed)
            {
                _mainThreadIndicatorInstance.ModifyParameters(values);
            }
        }, nameof(SynchronizeIndicatorParameterValuesUIThreadService) + ".ModifyParameters", DispatcherPriority.Normal, PublicCancellationToken.None);
    }
}
