/*
 * Exposes tick data as the series an indicator expects from a bar source. Open, High, Low and
 * Close are a single series object over the bid, so every price read returns that tick's bid. The
 * median, typical and weighted series are built from those same values. Every series is also
 * registered under an identity string.
 */
using System;
using Mobile.AlgoModel.MarketApi.ChartSourceSeries;
using Mobile.AlgoModel.MarketApi.IndicatorSeries;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi;

/// <summary>
/// The one-tick chart source: every tick is a flat bar at its bid, as the main-thread data manager
/// stores it, with a tick volume of 1. The ask is a series of its own.
/// </summary>
public class SmallTicksChartSource : SmallChartSourceBase<TicksSourceData>, MarketSeries
{
    private const int FixedVolume = 1;

    public SmallTicksChartSource(string symbolName, ChartFramePeriod timeFrame, ISmallIncomingIndicatorSeriesController smallIncomingIndicatorSeriesController)
        : base(symbolName, timeFrame, new TicksSourceData(1000), smallIncomingIndicatorSeriesController)
    {
        // One shared object, so a bid update is seen through all four price properties at once.
        var bidPrices = new SmallChartSourceDataSeries(this, Data.Bid);

        OpenPrices = bidPrices;
        HighPrices = bidPrices;
        LowPrices = bidPrices;
        ClosePrices = bidPrices;
        AskPrices = new SmallChartSourceDataSeries(this, Data.Ask);
        TickVolumes = new SmallChartSourceFixedValueDataSeries(this, FixedVolume);
        // High and Low are both the bid, so the median equals the bid; with a bid of 1.2345, the
        // median, typical and weighted series all read 1.2345.
        MedianPrices = new SmallChartSourceAverageDataSeries(this, [HighPrices, LowPrices]);
        TypicalPrices = new SmallChartSourceAverageDataSeries(this, [HighPrices, LowPrices, ClosePrices]);
        // Close is listed twice, so it supplies two of the four inputs.
        WeightedPrices = new SmallChartSourceAverageDataSeries(this, [HighPrices, LowPrices, ClosePrices, ClosePrices]);

        // The same identities as the bars source and the main-thread data manager use.
        RegisterSeries("OpenF2D7E41F-4DE3-4CFE-B6EC-74E8C7E6D5A5", OpenPrices);
        RegisterSeries("HighF609D765-8A08-43F3-81FE-0C6BD5FA95EF", HighPrices);
        RegisterSeries("LowBC5961DF-2634-4040-BB9A-AD0067205984", LowPrices);
        RegisterSeries("CloseB65C52E1-F7C0-4E62-9C94-5BA8E8F0FCEF", ClosePrices);
        RegisterSeries("Ask5FF1CD15-1E0D-4714-9021-B37260989919", AskPrices);
        RegisterSeries("Tick VolumeE710B654-8E28-42ED-95B9-98B04388D934", TickVolumes);
        // The derived series register under plain names rather than the identity strings used
        // above.
        RegisterSeries("MedianPrices", MedianPrices);
        RegisterSeries("TypicalPrices", TypicalPrices);
        RegisterSeries("WeightedPrices", WeightedPrices);
    }

    public DataSeries OpenPrices { get; }
    public DataSeries HighPrices { get; }
    public DataSeries LowPrices { get; }
    public DataSeries ClosePrices { get; }
    public DataSeries AskPrices { get; }
    public DataSeries TickVolumes { get; }
    public DataSeries MedianPrices { get; }
    public DataSeries TypicalPrices { get; }
    public DataSeries WeightedPrices { get; }

    /// <summary>
    /// The obsolete MarketSeries names are explicit interface members, reachable only through a
    /// MarketSeries reference, and they return the same objects as the newer properties.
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
