/*
 * Keeps the drawn lines' styles in step with the indicator settings: the constructor subscribes to
 * StyleUpdated and pushes the current styles once, and Dispose detaches the handler.
 */
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Indicators.Settings;

namespace Mobile.AlgoModel.Indicators;

/// <summary>
/// Copies the line styles of the settings to the drawn lines now and whenever the style changes.
/// </summary>
public sealed class SynchronizeIndicatorLineStylesUIThreadService : ISynchronizeIndicatorLineStylesUIThreadService
{
    private readonly IUIThreadIndicatorSettings _indicatorSettings;
    private readonly IUIThreadLineStyles _uiThreadLineStyles;

    public SynchronizeIndicatorLineStylesUIThreadService(IUIThreadIndicatorSettings indicatorSettings, IUIThreadLineStyles uiThreadLineStyles)
    {
        _indicatorSettings = indicatorSettings;
        _uiThreadLineStyles = uiThreadLineStyles;

        // Subscribing before the first push means a change that lands in between is not missed.
        _indicatorSettings.StyleUpdated += OnStyleUpdated;
        OnStyleUpdated();
    }

    public void Dispose()
    {
        // While subscribed, the settings hold a reference to this service and keep updating the
        // lines.
        _indicatorSettings.StyleUpdated -= OnStyleUpdated;
    }

    private void OnStyleUpdated()
    {
        _uiThreadLineStyles.Update(_indicatorSettings.LineStyles);
    }
}
