/*
 * Builds the chart source matching the concrete frame period type, using constructor delegates
 * injected by the container. Each frame period kind maps to its own source type. Tick periods
 * split by volume: T1 goes to a source built from the symbol name alone, and any other tick volume
 * goes to the general tick source.
 */
using Core.Container;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TickCharts;
using Mobile.Infrastructure.Server.ChartSource.RangeBars;
using Mobile.Infrastructure.Server.ChartSource.RenkoBars;
using Mobile.Infrastructure.Server.ChartSource.ServerTimeBars;
using Mobile.Infrastructure.Server.ChartSource.TickBars;
using Mobile.Infrastructure.Server.ChartSource.Ticks;

namespace Mobile.Infrastructure.Server.ChartSource
{
    /// <summary>
    /// Registered with the container as the IChartSourceFactory implementation.
    /// </summary>
    [Export(typeof(IChartSourceFactory))]
    public sealed class ChartSourceFactory : IChartSourceFactory
    {
        private readonly Func<string, HeikinAshiTimeFramePeriod, HeikinAshiChartSource> _heikinAshiChartSourceFactory;
        private readonly Func<string, ChartFramePeriod, RangeChartSource> _rangeChartSourceFactory;
        private readonly Func<string, ChartFramePeriod, RenkoChartSource> _renkoChartSourceFactory;
        private readonly Func<string, ChartFramePeriod, StandardChartSource> _standardChartSourceFactory;
        private readonly Func<string, ChartFramePeriod, TickChartSource> _tickChartSourceFactory;
        private readonly Func<string, TickT1ChartSource> _tickT1ChartSourceFactory;

        public ChartSourceFactory(
            Func<string, ChartFramePeriod, StandardChartSource> standardChartSourceFactory,
            Func<string, TickT1ChartSource> tickT1ChartSourceFactory,
            Func<string, ChartFramePeriod, TickChartSource> tickChartSourceFactory,
            Func<string, ChartFramePeriod, RenkoChartSource> renkoChartSourceFactory,
            Func<string, ChartFramePeriod, RangeChartSource> rangeChartSourceFactory,
            Func<string, HeikinAshiTimeFramePeriod, HeikinAshiChartSource> heikinAshiChartSourceFactory)
        {
            _standardChartSourceFactory = standardChartSourceFactory;
            _tickT1ChartSourceFactory = tickT1ChartSourceFactory;
            _tickChartSourceFactory = tickChartSourceFactory;
            _renkoChartSourceFactory = renkoChartSourceFactory;
            _rangeChartSourceFactory = rangeChartSourceFactory;
            _heikinAshiChartSourceFactory = heikinAshiChartSourceFactory;
        }

        /// <summary>
        /// Arms are tried top to bottom; a frame period of a type not listed here throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IChartSource Create(string symbolName, ChartFramePeriod framePeriod) => framePeriod switch
        {
            RenkoFramePeriod data => _renkoChartSourceFactory(symbolName, data),
            RangeFramePeriod data => _rangeChartSourceFactory(symbolName, data),
            TickFramePeriod { Value: TickBarVolume.TickT1 } => _tickT1ChartSourceFactory(symbolName),
            TickFramePeriod data when data.Value != TickBarVolume.TickT1 => _tickChartSourceFactory(symbolName, data),
            StandardTimeFramePeriod data => _standardChartSourceFactory(symbolName, data),
            HeikinAshiTimeFramePeriod data => _heikinAshiChartSourceFactory(symbolName, data),
            _ => throw new ArgumentOutOfRangeException(nameof(framePeriod)),
        };
    }
}
