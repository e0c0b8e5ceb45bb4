/*
 * Creates crosshair tool panel view models. The factory holds no state; the crosshair panel
 * factory and the price distance formatter come from each caller.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;

namespace Mobile.ViewModels.Chart.Crosshair.Tool;

[Export(InstanceKind.SingleInstance, typeof(ICrosshairToolPanelViewModelFactory))]
public sealed class CrosshairToolPanelViewModelFactory : ICrosshairToolPanelViewModelFactory
{
    /// <summary>
    /// Returns a new view model per call; the factory keeps no reference and never disposes it.
    /// </summary>
    public ICrosshairToolPanelViewModel Create(IPanelContext panelContext, ICrosshairPanelViewModelFactory crosshairPanelViewModelFactory,
        IPriceDistanceFormatter priceDistanceFormatter) =>
        new CrosshairToolPanelViewModel(panelContext, crosshairPanelViewModelFactory, priceDistanceFormatter);
}
