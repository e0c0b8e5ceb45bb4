/*
 * Formats a UTC time, converted by a per-dependency user-offset source, as day/month/year time
 * text with the user's offset postfix appended. A change to either the converted time or the
 * postfix invalidates the cached string. The inner time source is created in the constructor and
 * disposed in Dispose, so this object owns it.
 */
using System;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services.UserTimeOffset;

namespace Mobile.ViewModels.ValueSources;

public class UserTimeFormattedValueSource : ValueSourcePerDependency<string>, IUserOffsetPostfixChangedEventListener
{
    private readonly IUserOffsetPostfixService _userOffsetPostfixService;
    
    private readonly IValueSourcePerDependency<DateTime?> _userTimeValueSource;

    public UserTimeFormattedValueSource(
        DateTime utcDateTime,
        IUserOffsetTimeValueSourceFactory userOffsetTimeValueSourceFactory,
        IUserOffsetPostfixService userOffsetPostfixService)
    : base()
    {
        _userOffsetPostfixService = userOffsetPostfixService;
        _userTimeValueSource = userOffsetTimeValueSourceFactory.CreateValueSource(utcDateTime);

        _userOffsetPostfixService.PostfixChangedEvent.AddListener(this, forceUpdate: true);
        _userTimeValueSource.Invalidated += OnUserTimeValueSourceInvalidated;
    }

    public void OnUserOffsetPostfixChanged()
    {
        Invalidate();
    }

    private void OnUserTimeValueSourceInvalidated()
    {
        Invalidate();
    }
    
    protected override string CalculateValue()
    {
        var userTime = _userTimeValueSource.Value;
        
        if (userTime is null)
        {
            // A missing time yields an empty string, not null, and no postfix is added.
            return string.Empty;
        }

        // The pattern puts the day first and uses a 24-hour clock, while the / and : characters
        // stand for the current culture's separators.
        var formattedTime = userTime.Value.ToString("dd/MM/yyyy HH:mm:ss");
        return _userOffsetPostfixService.AddOffsetPostfix(formattedTime);
    }
    
    public override void Dispose()
    {
        _userOffsetPostfixService.PostfixChangedEvent.RemoveListener(this);
        _userTimeValueSource.Invalidated -= OnUserTimeValueSourceInvalidated;
        _userTimeValueSource.Dispose();
        base.Dispose();
    }
}
