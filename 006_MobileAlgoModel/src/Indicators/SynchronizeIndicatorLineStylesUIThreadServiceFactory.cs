/*
 * Builds a new line-style sync service on every call from the given settings and UI-thread line
 * styles; the factory keeps no state of its own.
 */
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Indicators.Settings;

namespace Mobile.AlgoModel.Indicators;

public sealed class SynchronizeIndicatorLineStylesUIThreadServiceFactory : ISynchronizeIndicatorLineStylesUIThreadServiceFactory
{
    public ISynchronizeIndicatorLineStylesUIThreadService Create(IUIThreadIndicatorSettings indicatorSettings, IUIThreadLineStyles uiThreadLineStyles)
    {
        return new SynchronizeIndicatorLineStylesUIThreadService(indicatorSettings, uiThreadLineStyles);
    }
}
