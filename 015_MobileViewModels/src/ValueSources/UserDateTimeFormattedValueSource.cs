/*
 * Turns a UTC time into a user-offset time string. It owns an inner offset value source, relays
 * that source's Invalidated event and formats its value.
 */
using Mobile.Domain.ValueSources;
using System;

namespace Mobile.ViewModels.ValueSources;

public class UserDateTimeFormattedValueSource : ValueSourcePerDependency<string>
{
    private readonly IValueSourcePerDependency<DateTime?> _userTimeValueSource;

    public UserDateTimeFormattedValueSource(DateTime utcDateTime, IUserOffsetTimeValueSourceFactory userOffsetTimeValueSourceFactory)
    {
        _userTimeValueSource = userOffsetTimeValueSourceFactory.CreateValueSource(utcDateTime);
        _userTimeValueSource.Invalidated += OnUserTimeValueSourceInvalidated;
    }

    private void OnUserTimeValueSourceInvalidated() => Invalidate();

    /// <summary>
    /// A null inner value gives an empty string; otherwise the fixed day, month, year and 24-hour
    /// time pattern is used.
    /// </summary>
    protected override string CalculateValue() => _userTimeValueSource.Value is { } value ? value.ToString(format: "dd/MM/yyyy HH:mm:ss") : string.Empty;

    public override void Dispose()
    {
        _userTimeValueSource.Invalidated -= OnUserTimeValueSourceInvalidated;
        // This source created the inner one, so it also disposes it after unsubscribing.
        _userTimeValueSource.Dispose();

        base.Dispose();
    }
}
