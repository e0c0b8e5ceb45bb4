/*
 * Produces a display string for the time left until a fixed date, falling back to the localized
 * not-available text when that time cannot be computed.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Time;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.ValueSources.Orders;

public partial class DurationValueSource : ValueSourcePerDependency<string>
{
    private readonly IActiveStateClockService _clockService;
    private readonly ITimeDistanceCalculator _timeDistanceCalculator;
    private readonly IUserTimeService _userTimeService;
    private readonly DateTime _value;

    protected override string CalculateValue()
    {
        var nowOrNull = _userTimeService.UserNow;

        if (!nowOrNull.HasValue)
        {
            return MobileStrings.NA;
        }

        var now = nowOrNull.Value;
        // Equal times pass through; only a date already behind the user's current time yields the
        // fallback.
        if (now > _value)
        {
            return MobileStrings.NA;
        }

        var duration = _timeDistanceCalculator.Calculate(now, _value).ToString();

        // An empty calculator result also maps to the fallback text.
        return duration.IsNullOrEmpty() ? MobileStrings.NA : duration;
    }
}
