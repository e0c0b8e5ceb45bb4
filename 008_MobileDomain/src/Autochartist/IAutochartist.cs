/*
 * Read-only view of one chart pattern result for a symbol. Type, Interval, SymbolAlias and Url are
 * declared non-nullable, while the end time and every metric after it are nullable, so each may be
 * absent independently.
 */
using System;

namespace Mobile.Domain.Autochartist
{
    public interface IAutochartist
    {
        AutochartistType Type { get; }
        int Interval { get; }
        string SymbolAlias { get; }
        string Url { get; }
        DateTime? UtcPatternEndTime { get; }
        int? Direction { get; }
        int? Length { get; }
        double? VolumeIncrease { get; }
        double? PredictionPriceFrom { get; }
        string? Pattern { get; }
        string? TrendChange { get; }
        int? InitialTrend { get; }
        int? Uniformity { get; }
        int? Breakout { get; }
        int? Quality { get; }
        int? Clarity { get; }
        double? ResistanceLevel { get; }
        double? TimeSymmetry { get; }
        double? PriceSymmetry { get; }
        /// <summary>
        /// Targets is nullable; when present, its target levels are separate nullable doubles.
        /// </summary>
        IFibonacciAutochartistTargets? Targets { get; }
    }
}
