/*
 * Creates crosshair panel view models. The price line factory is injected once and shared by all
 * of them, while the panel context and crosshair model come from each call.
 */
using Core.Container;
using Mobile.Domain.Chart.Crosshair;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Lines.PriceLine;
using Mobile.ViewModels.Chart.Crosshair;

namespace Mobile.ViewModels.Chart.Crosshair.CrosshairPanel;

[Export(InstanceKind.SingleInstance, typeof(ICrosshairPanelViewModelFactory))]
public sealed class CrosshairPanelViewModelFactory : ICrosshairPanelViewModelFactory
{
    private readonly IUIThreadPriceLineViewModelFactory _priceLineViewModelFactory;

    public CrosshairPanelViewModelFactory(IUIThreadPriceLineViewModelFactory priceLineViewModelFactory)
    {
        _priceLineViewModelFactory = priceLineViewModelFactory;
    }

    /// <summary>
    /// Returns a new view model on every call; the factory keeps no reference to it.
    /// </summary>
    public ICrosshairPanelViewModel Create(IPanelContext panelContext, ICrosshairModel crosshairModel) =>
        new CrosshairPanelViewModel(panelContext, crosshairModel, _priceLineViewModelFactory);
}
