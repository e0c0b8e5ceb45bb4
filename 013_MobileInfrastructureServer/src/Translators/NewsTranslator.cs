/*
 * Turns a news message into an immutable economic event. The actual, forecast and previous texts
 * each go through Parse, which splits a leading number from a trailing unit, and the event takes
 * the first unit found in that order. The message type maps onto the domain enum, and a bank
 * holiday becomes an all-day event. Missing texts become empty strings, and both descriptions are
 * always empty.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Time;
using Mobile.Domain.EconomicCalendar;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// An economic calendar entry from a news message: time in Unix milliseconds, importance as
/// volatility, results as text with an optional unit after the number ("2.5%", "-120K").
/// </summary>
[Export(InstanceKind.Singleton, typeof(INewsTranslator))]
public sealed class NewsTranslator : INewsTranslator
{
    /// <summary>
    /// Group 1 is an optional sign, digits and an optional fraction, and group 2 is whatever
    /// non-space run follows. For example, " 2.5% " gives "2.5" and "%", "-120K" gives "-120" and
    /// "K", and "n/a" fails because it has no leading digit.
    /// </summary>
    private static readonly Regex _valueWithUnit = new(@"^\s*([-+]?\d+(?:\.\d+)?)\s*(\S*)\s*$", RegexOptions.CultureInvariant);

    public IEconomicEventInfo ToDomain(ProtoCIDNews proto)
    {
        // The three results parse on their own, so one missing result leaves the others untouched.
        var (actual, actualUnit) = Parse(proto.Actual);
        var (consensus, consensusUnit) = Parse(proto.Forecast);
        var (previous, previousUnit) = Parse(proto.Previous);
        var type = ToDomain(proto.Type);
        // Unit takes the actual unit first, then the consensus unit, then the previous one. For
        // example, actual "" and forecast "3.1%" give ConsensusResult 3.1, a null ActualResult and
        // Unit "%".
        return new EconomicEventInfo
        {
            Id = proto.NewsId.ToString(CultureInfo.InvariantCulture),
            Currency = proto.Currency ?? string.Empty,
            CountryCode = proto.CountryCode ?? string.Empty,
            Volatility = proto.Importance,
            UtcDateTime = proto.Timestamp.GetDateTimeFromMilliseconds(),
            Name = proto.Title ?? string.Empty,
            ActualResult = actual,
            ConsensusResult = consensus,
            PreviousResult = previous,
            Unit = actualUnit ?? consensusUnit ?? previousUnit ?? string.Empty,
            HtmlDescription = string.Empty,
            Description = string.Empty,
            Type = type,
            IsAllDay = type == EconomicEventType.BankHoliday,
        };
    }

    private static (decimal? Value, string? Unit) Parse(string? text)
    {
        // Null, empty or blank text skips the regex, so match stays null and the pattern below
        // treats it like a failed match.
        var match = string.IsNullOrWhiteSpace(text) ? null : _valueWithUnit.Match(text);
        if (match is not { Success: true })
            return (null, null);
        // The regex has already limited group 1 to a plain decimal literal, so only a digit run
        // beyond decimal's range can make this throw, with an OverflowException.
        var value = decimal.Parse(match.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture);
        var unit = match.Groups[2].Value;
        return (value, unit.Length == 0 ? null : unit);
    }

    /// <summary>
    /// Any value not listed, including ones added to the message later, becomes Reserved.
    /// </summary>
    private static EconomicEventType ToDomain(ProtoCIDNewsType type) => type switch
    {
        ProtoCIDNewsType.ECONOMIC_EVENT => EconomicEventType.EconomicEvent,
        ProtoCIDNewsType.CB_ANNOUNCEMENT => EconomicEventType.CB_Announcement,
        ProtoCIDNewsType.SUPPLY_DEMAND_INDICATORS => EconomicEventType.SupplyDemandIndicators,
        ProtoCIDNewsType.PREVIEW => EconomicEventType.Preview,
        ProtoCIDNewsType.REVIEW => EconomicEventType.Review,
        ProtoCIDNewsType.MINOR_INDICATORS => EconomicEventType.MinorIndicators,
        ProtoCIDNewsType.PMI => EconomicEventType.PMI,
        ProtoCIDNewsType.BANK_HOLIDAY => EconomicEventType.BankHoliday,
        _ => EconomicEventType.Reserved,
    };

    private sealed class EconomicEventInfo : IEconomicEventInfo
    {
        public string Id { get; init; }
        public string Currency { get; init; }
        public string CountryCode { get; init; }
        public int Volatility { get; init; }
        public DateTime UtcDateTime { get; init; }
        public string Name { get; init; }
        public decimal? ActualResult { get; init; }
        public decimal? ConsensusResult { get; init; }
        public decimal? PreviousResult { get; init; }
        public string Unit { get; init; }
        public string HtmlDescription { get; init; }
        public string Description { get; init; }
        public EconomicEventType Type { get; init; }
        public bool IsAllDay { get; init; }
    }
}
