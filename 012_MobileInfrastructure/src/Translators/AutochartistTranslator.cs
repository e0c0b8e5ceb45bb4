/*
 * Converts a protobuf Autochartist message into the domain Autochartist object. Interval, type and
 * symbol are mandatory, and an ArgumentException is thrown when any of them is absent. Every other
 * field is read only when its ShouldSerialize check reports it present, and otherwise becomes
 * null, so the domain object can tell an unsent field from a zero value. The seven Fibonacci
 * target fields are grouped into one FibonacciAutochartistTargets before everything is passed to
 * the domain constructor.
 */
using System;

using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Time;
using Mobile.Domain.Autochartist;

namespace Mobile.Infrastructure.Translators;

[Export(typeof(IAutochartistTranslator))]
public class AutochartistTranslator : IAutochartistTranslator
{
    public IAutochartist ToDomain(ProtoCIDAutochartist proto)
    {
        // The mandatory checks run before any other field is read, in this order, so a message
        // lacking both interval and type reports the interval.
        if (!proto.ShouldSerializeInterval())
            throw new ArgumentException("Interval is not specified");

        if (!proto.ShouldSerializeType())
            throw new ArgumentException("Type is not specified");

        if (!proto.ShouldSerializeSymbol())
            throw new ArgumentException("Symbol is not specified");

        // Each optional field uses ShouldSerializeX as its presence test; the cast of null to a
        // nullable type gives the conditional a nullable result, so an absent field yields null
        // rather than a default 0.
        var direction = proto.ShouldSerializeDirection() ? proto.Direction : null as int?;
        var url = proto.ShouldSerializeUrl() ? proto.Url : null;
        // The pattern end time is converted from Unix seconds through the helper only when the
        // field is present; otherwise it stays null.
        var patternEndTime = proto.ShouldSerializePatternEndTime() ? UnixTimeFormatHelper.GetDateTimeFromSeconds(proto.PatternEndTime) : null as DateTime?;
        var length = proto.ShouldSerializeLength() ? proto.Length : null as int?;
        var volumeIncrease = proto.ShouldSerializeVolumeIncrease() ? proto.VolumeIncrease : null as double?;
        var predictionpricefrom = proto.ShouldSerializePredictionpricefrom() ? proto.Predictionpricefrom : null as double?;
        var pattern = proto.ShouldSerializePattern() ? proto.Pattern : null;
        var trend = proto.ShouldSerializeTrend() ? proto.Trend : null;
        var initialtrend = proto.ShouldSerializeInitialtrend() ? proto.Initialtrend : null as int?;
        var uniformity = proto.ShouldSerializeUniformity() ? proto.Uniformity : null as int?;
        var breakout = proto.ShouldSerializeBreakout() ? proto.Breakout : null as int?;
        var quality = proto.ShouldSerializeQuality() ? proto.Quality : null as int?;
        var clarity = proto.ShouldSerializeClarity() ? proto.Clarity : null as int?;

        // Type is the only field mapped between enums: protobuf TagesChartanalyse becomes Support,
        // and any value outside the three cases throws even though the field was present.
        var type = proto.Type switch
        {
            ProtoCIDAutochartistType.TechnicalAnalysis => AutochartistType.TechnicalAnalysis,
            ProtoCIDAutochartistType.FibonacciRetracements => AutochartistType.Fibonacci,
            ProtoCIDAutochartistType.TagesChartanalyse => AutochartistType.Support,
            _ => throw new ArgumentException("type"),
        };

        var price = proto.ShouldSerializePrice() ? proto.Price : null as double?;
        var timesymmetry = proto.ShouldSerializeTimesymmetry() ? proto.Timesymmetry : null as double?;
        var pricesymmetry = proto.ShouldSerializePricesymmetry() ? proto.Pricesymmetry : null as double?;

        var target3 = proto.ShouldSerializeTarget3() ? proto.Target3 : null as double?;
        var target5 = proto.ShouldSerializeTarget5() ? proto.Target5 : null as double?;
        var target6 = proto.ShouldSerializeTarget6() ? proto.Target6 : null as double?;
        var target7 = proto.ShouldSerializeTarget7() ? proto.Target7 : null as double?;
        var target10 = proto.ShouldSerializeTarget10() ? proto.Target10 : null as double?;
        var target12 = proto.ShouldSerializeTarget12() ? proto.Target12 : null as double?;
        var target16 = proto.ShouldSerializeTarget16() ? proto.Target16 : null as double?;

        // The targets object is built even when all seven targets are absent, so the domain object
        // receives an instance whose entries are all null rather than a null reference.
        var fibTargets = new FibonacciAutochartistTargets(target3, target5, target6, target7, target10, target12, target16);

        // Arguments are positional and many neighbours share a type (several int? and double? in a
        // row), so a reordering here would still compile while silently swapping values.
        return new Domain.Autochartist.Autochartist(type, proto.Interval, proto.Symbol, url, patternEndTime, direction, length, volumeIncrease, predictionpricefrom, pattern, trend,
            initialtrend, uniformity, breakout, quality, clarity, price, timesymmetry, pricesymmetry, fibTargets);
    }
}
