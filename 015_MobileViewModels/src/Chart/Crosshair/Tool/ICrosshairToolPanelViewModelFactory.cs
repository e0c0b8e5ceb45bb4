/*
 * Builds one panel's crosshair tool from its panel context, a factory for its crosshairs, and a
 * formatter for the measured price distance.
 */
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;

namespace Mobile.ViewModels.Chart.Crosshair.Tool;

public interface ICrosshairToolPanelViewModelFactory
{
    ICrosshairToolPanelViewModel Create(IPanelContext panelContext, ICrosshairPanelViewModelFactory crosshairPanelViewModelFactory,
        IPriceDistanceFormatter priceDistanceFormatter);
}
