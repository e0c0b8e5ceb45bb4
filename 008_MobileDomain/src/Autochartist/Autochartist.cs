/*
 * Holds one autochartist record as read-only values set once by the constructor. Nullable members
 * may be absent, while Type and Interval always carry a value.
 */
using System;

namespace Mobile.Domain.Autochartist;

public class Autochartist : IAutochartist
{
    /// <summary>
    /// Arguments are copied one to one into properties with no checks, so null strings and a null
    /// Targets are stored as given, and any integer is kept unchecked for Direction, Quality and
    /// the other scores.
    /// </summary>
    public Autochartist(AutochartistType type, int interval, string symbolAlias, string url, DateTime? utcPatternEndTime,
        int? direction, int? length, double? volumeIncrease, double? predictionPriceFrom, string pattern, string trendChange,
    int? initialTrend, int? uniformity, int? breakout, int? quality, int? clarity, double? resistanceLevel,
        double? timeSymmetry, double? priceSymmetry, IFibonacciAutochartistTargets targets)
    {
        Type = type;
        Interval = interval;
        SymbolAlias = symbolAlias;
        Url = url;
        UtcPatternEndTime = utcPatternEndTime;
        Direction = direction;
        Length = length;
        VolumeIncrease = volumeIncrease;
        PredictionPriceFrom = predictionPriceFrom;
        Pattern = pattern;
        TrendChange = trendChange;
        InitialTrend = initialTrend;
        Uniformity = uniformity;
        Breakout = breakout;
        Quality = quality;
        Clarity = clarity;
        ResistanceLevel = resistanceLevel;
        TimeSymmetry = timeSymmetry;
        PriceSymmetry = priceSymmetry;
        Targets = targets;
    }

    public AutochartistType Type { get; }
    public int Interval { get; }
    public string SymbolAlias { get; }
    public string Url { get; }
    public DateTime? UtcPatternEndTime { get; }
    public int? Direction { get; }
    public int? Length { get; }
    public double? VolumeIncrease { get; }
    public double? PredictionPriceFrom { get; }
    public string Pattern { get; }
    public string TrendChange { get; }
    public int? InitialTrend { get; }
    public int? Uniformity { get; }
    public int? Breakout { get; }
    public int? Quality { get; }
    public int? Clarity { get; }
    public double? ResistanceLevel { get; }
    public double? TimeSymmetry { get; }
    public double? PriceSymmetry { get; }
    /// <summary>
    /// Keeps the passed reference itself, so the targets object is shared with whoever created it.
    /// </summary>
    public IFibonacciAutochartistTargets Targets { get; }
}
