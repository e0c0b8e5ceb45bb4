/*
 * Holds an order's expiry time in the user's time zone and reports changes through two events.
 * Turning IsEnabled on stamps a fresh expiry twelve minutes ahead of the user's current time.
 * Turning it off keeps the stored time but makes UtcExpiryDateTime null, so callers can read the
 * UTC value without checking the flag.
 */
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Time;
using Mobile.Domain.User;

namespace Mobile.Domain.Context;

public sealed class OrderExpiryContext : IOrderExpiryContext
{
    private readonly IUserTimeService _userTimeService;
    private DateTime _expiryDateTime;
    private bool _isEnabled;

    public OrderExpiryContext(IUserTimeService userTimeService) =>
        _userTimeService = userTimeService;

    public bool IsEnabled
    {
        get => _isEnabled;
        set
        {
            if (_isEnabled == value)
                return;

            // IsEnabledChanged fires before the new expiry is computed, so its handlers still see
            // the previous ExpiryDateTime; ExpiryDateTimeChanged follows only if the recomputed
            // time differs.
            _isEnabled = value;
            IsEnabledChanged.Raise();

            if (value == false)
                return;

            UpdateExpirationDateTime();
        }
    }

    public DateTime ExpiryDateTime
    {
        get => _expiryDateTime;
        set
        {
            if (_expiryDateTime == value)
                return;

            _expiryDateTime = value;
            ExpiryDateTimeChanged.Raise();
        }
    }

    /// <summary>
    /// The UTC value is converted through the user time service on every read rather than stored.
    /// </summary>
    public DateTime? UtcExpiryDateTime => !IsEnabled ? null : 
        _userTimeService.UserTimeToUtc(ExpiryDateTime);

    public event Action IsEnabledChanged;
    public event Action ExpiryDateTimeChanged;

    private void UpdateExpirationDateTime()
    {
        var now = _userTimeService.UserOrLocalNow;
        // Example: a user time of 14:07 becomes 14:19, which then goes through TruncateToMinutes.
        now = now.AddMinutes(12);

        ExpiryDateTime = now.TruncateToMinutes();
    }
}
