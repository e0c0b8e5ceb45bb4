/*
 * Creates a MarketSnapshotColorUIThreadValueSource for a given bar component and chart. It injects
 * the theme color configuration provider that this factory received once at construction. The
 * market snapshot view model wraps each result with AsEager before storing it.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Colors;

namespace Mobile.ViewModels.Chart.Panels.Title.CurrentBar
{
    [Core.Container.Export(
        nonSharedType: typeof(IMarketSnapshotColorUIThreadValueSourceFactory)
    )]
    public class MarketSnapshotColorUIThreadValueSourceFactory
        : IMarketSnapshotColorUIThreadValueSourceFactory
    {
        private readonly IColorConfigurationForCurrentThemeUIThreadProvider
            _colorConfigurationForCurrentThemeUIThreadProvider;

        public MarketSnapshotColorUIThreadValueSourceFactory(
            IColorConfigurationForCurrentThemeUIThreadProvider
                colorConfigurationForCurrentThemeUIThreadProvider)
        {
            _colorConfigurationForCurrentThemeUIThreadProvider =
                colorConfigurationForCurrentThemeUIThreadProvider;
        }

        public IValueSourcePerDependency<Argb> Create(
            BarComponent barComponent,
            IChartContext chartContext)
        {
            // Returns a fresh value source on every call. The caller owns the result and is
            // responsible for disposing it.
            return new MarketSnapshotColorUIThreadValueSource(
                barComponent,
                chartContext,
                _colorConfigurationForCurrentThemeUIThreadProvider);
        }
    }
}
