/*
 * Creates the market snapshot value view models for a panel, one per bar component, all sharing
 * the injected color value source factory. The returned array is ordered open, high, low, close,
 * tick volume. Each entry subscribes to chart events on its own, so the caller owns disposing all
 * five.
 */
using Core.Container;

using Mobile.ViewModels.Chart.Panels.Title.CurrentBar;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Title
{
    [Core.Container.Export(
        nonSharedType: typeof(IMarketSnapshotValuesFactory)
    )]
    public class MarketSnapshotValuesFactory : IMarketSnapshotValuesFactory
    {
        private readonly IMarketSnapshotColorUIThreadValueSourceFactory _marketSnapshotColorValueSourceFactory;

        public MarketSnapshotValuesFactory(
            IMarketSnapshotColorUIThreadValueSourceFactory
                marketSnapshotColorValueSourceFactory)
        {
            _marketSnapshotColorValueSourceFactory = marketSnapshotColorValueSourceFactory;
        }

        public IMarketSnapshotValueUIThreadViewModel[] Create(IPanelContext panelContext)
        {
            // Local function that captures panelContext, so the entries differ only in their bar
            // component.
            IMarketSnapshotValueUIThreadViewModel CreateComponent(BarComponent barComponent) =>
                new MarketSnapshotValueUIThreadViewModel(
                    barComponent,
                    panelContext,
                    _marketSnapshotColorValueSourceFactory);

            return new IMarketSnapshotValueUIThreadViewModel[]
            {
                CreateComponent(BarComponent.Open),
                CreateComponent(BarComponent.High),
                CreateComponent(BarComponent.Low),
                CreateComponent(BarComponent.Close),
                CreateComponent(BarComponent.TickVolume)
            };
        }
    }
}
