/*
 * Builds the chart source for bar frames on top of a TrendBarsSourceData created with 1000. It
 * exposes open, high, low, close and volume series that read straight from that data, plus
 * combined series built from them. Every series is registered under a string identity, so the base
 * class can find it by identity and check membership. The legacy MarketSeries members return the
 * same series instances.
 */
using System;
using Mobile.AlgoModel.MarketApi.ChartSourceSeries;
using Mobile.AlgoModel.MarketApi.IndicatorSeries;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.TrendBars;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi;

public class SmallBarsChartSource : SmallChartSourceBase<TrendBarsSourceData>, MarketSeries
{
    private const int FixedVolume = 1;

    public SmallBarsChartSource(string symbolName, ChartFramePeriod timeFrame, ISmallIncomingIndicatorSeriesController smallIncomingIndicatorSeriesController)
        : base(symbolName, timeFrame, new TrendBarsSourceData(1000), smallIncomingIndicatorSeriesController)
    {
        // Renko and range frames report a constant tick volume of 1 for every bar instead of
        // reading Data.Volume.
        var isFixedVolume = GetIsFixedVolume(timeFrame);

        OpenPrices = new SmallChartSourceDataSeries(this, Data.Open);
        HighPrices = new SmallChartSourceDataSeries(this, Data.High);
        LowPrices = new SmallChartSourceDataSeries(this, Data.Low);
        ClosePrices = new SmallChartSourceDataSeries(this, Data.Close);
        TickVolumes = isFixedVolume ? new SmallChartSourceFixedValueDataSeries(this, FixedVolume) : new SmallChartSourceDataSeries(this, Data.Volume);
        // The combined series receive the series objects, not copies of values, so they follow
        // later changes to the bar data.
        MedianPrices = new SmallChartSourceAverageDataSeries(this, [HighPrices, LowPrices]);
        TypicalPrices = new SmallChartSourceAverageDataSeries(this, [HighPrices, LowPrices, ClosePrices]);
        // ClosePrices is passed twice, so close makes up two of the four inputs here, while the
        // series on the next line uses open, high, low and close once each.
        WeightedPrices = new SmallChartSourceAverageDataSeries(this, [HighPrices, LowPrices, ClosePrices, ClosePrices]);
        DeprecatedWeightedPrices = new SmallChartSourceAverageDataSeries(this, [OpenPrices, HighPrices, LowPrices, ClosePrices]);

        // RegisterSeries calls Dictionary.Add on a registry that ignores case, so two identities
        // differing only in letter case throw ArgumentException while the object is being built.
        RegisterSeries("OpenF2D7E41F-4DE3-4CFE-B6EC-74E8C7E6D5A5", OpenPrices);
        RegisterSeries("HighF609D765-8A08-43F3-81FE-0C6BD5FA95EF", HighPrices);
        RegisterSeries("LowBC5961DF-2634-4040-BB9A-AD0067205984", LowPrices);
        RegisterSeries("CloseB65C52E1-F7C0-4E62-9C94-5BA8E8F0FCEF", ClosePrices);
        RegisterSeries("Tick VolumeE710B654-8E28-42ED-95B9-98B04388D934", TickVolumes);
        RegisterSeries("MedianPrices", MedianPrices);
        RegisterSeries("TypicalPrices", TypicalPrices);
        RegisterSeries("WeightedPrices", WeightedPrices);
        RegisterSeries("DeprecatedWeightedPrices", DeprecatedWeightedPrices);
    }

    public DataSeries OpenPrices { get; }
    public DataSeries HighPrices { get; }
    public DataSeries LowPrices { get; }
    public DataSeries ClosePrices { get; }
    public DataSeries TickVolumes { get; }
    public DataSeries MedianPrices { get; }
    public DataSeries TypicalPrices { get; }
    public DataSeries WeightedPrices { get; }

    private static bool GetIsFixedVolume(ChartFramePeriod timeFrame)
    {
        return timeFrame is RenkoFramePeriod or RangeFramePeriod;
    }

    /// <summary>
    /// This series is private, but because it is registered below it can still be found through
    /// GetDataSeriesByIdentity and ContainsDataSeries.
    /// </summary>
    private DataSeries DeprecatedWeightedPrices { get; }

    /// <summary>
    /// These explicit implementations are visible only through a MarketSeries reference and return
    /// the same objects as the public properties.
    /// </summary>
    [Obsolete]
    DataSeries MarketSeries.Open => OpenPrices;

    [Obsolete]
    DataSeries MarketSeries.High => HighPrices;

    [Obsolete]
    DataSeries MarketSeries.Low => LowPrices;

    [Obsolete]
    DataSeries MarketSeries.Close => ClosePrices;

    [Obsolete]
    DataSeries MarketSeries.TickVolume => TickVolumes;

    [Obsolete]
    DataSeries MarketSeries.Median => MedianPrices;

    [Obsolete]
    DataSeries MarketSeries.Typical => TypicalPrices;
}
