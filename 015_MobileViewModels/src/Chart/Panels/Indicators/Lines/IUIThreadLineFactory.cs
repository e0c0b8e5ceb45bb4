using Mobile.AlgoModel;
using Mobile.AlgoModel.Indicators.LineStyles;

namespace Mobile.ViewModels.Chart.Panels.Indicators.Lines;

/// <summary>
/// Makes the UI-thread line of an indicator output from its style.
/// </summary>
public interface IUIThreadLineFactory
{
    UIThreadLine Create(IIndicatorLineStyle lineStyle);
}
