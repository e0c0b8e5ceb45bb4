/*
 * Turns an indicator line style into a UIThreadLine carrying the metadata type, the line
 * parameters built from the style, and the plot type.
 */
using Core.Container;
using Mobile.AlgoModel;
using Mobile.AlgoModel.Indicators.LineStyles;

namespace Mobile.ViewModels.Chart.Panels.Indicators.Lines;

[Export(InstanceKind.Singleton, typeof(IUIThreadLineFactory))]
public sealed class UIThreadLineFactory : IUIThreadLineFactory
{
    public UIThreadLine Create(IIndicatorLineStyle lineStyle)
    {
        return new UIThreadLine(lineStyle.Metadata.Type, lineStyle.ToLineParameters(), lineStyle.Metadata.PlotType);
    }
}
