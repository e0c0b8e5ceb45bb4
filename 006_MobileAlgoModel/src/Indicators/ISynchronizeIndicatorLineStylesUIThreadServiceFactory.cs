/*
 * Declares creation of a UI-thread line style synchronising service from indicator settings and
 * UI-thread line styles.
 */
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Indicators.Settings;

namespace Mobile.AlgoModel.Indicators;

public interface ISynchronizeIndicatorLineStylesUIThreadServiceFactory
{
    ISynchronizeIndicatorLineStylesUIThreadService Create(
        IUIThreadIndicatorSettings indicatorSettings,
        IUIThreadLineStyles uiThreadLineStyles);
}
