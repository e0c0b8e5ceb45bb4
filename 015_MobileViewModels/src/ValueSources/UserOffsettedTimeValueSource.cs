/*
 * Shifts a fixed UTC time by the user's current time offset. It recalculates whenever the offset
 * service reports a change, and stops listening on Dispose.
 */
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using System;

namespace Mobile.ViewModels.ValueSources;

public class UserOffsettedTimeValueSource : ValueSourcePerDependency<DateTime?>,
    IUserTimeOffsetChangedEventListener
{
    private readonly IUserTimeOffsetService _userTimeOffsetService;
    private readonly DateTime? _utcDateTime;

    public UserOffsettedTimeValueSource(DateTime? utcDateTime, IUserTimeOffsetService userTimeOffsetService)
    {
        _utcDateTime = utcDateTime;
        _userTimeOffsetService = userTimeOffsetService;

        _userTimeOffsetService.UserTimeOffsetChangedEvent.AddListener(this, true);
    }

    public void OnUserTimeOffsetChanged() => Invalidate();

    /// <summary>
    /// For example, 12:00 with an offset of +3 hours gives 15:00 with the input's DateTimeKind
    /// kept. A null input short-circuits the call, so the offset is not even read.
    /// </summary>
    protected override DateTime? CalculateValue() => _utcDateTime?.Add(_userTimeOffsetService.UserTimeOffset);

    public override void Dispose()
    {
        _userTimeOffsetService.UserTimeOffsetChangedEvent.RemoveListener(this);

        base.Dispose();
    }
}
