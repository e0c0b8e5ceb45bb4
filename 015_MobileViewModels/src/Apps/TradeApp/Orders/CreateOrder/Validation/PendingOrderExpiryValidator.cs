/*
 * Checks a pending order's expiry date and time against the user's current time. The date must be
 * today or later. A same-day time must be more than one minute ahead. Both checks return null when
 * expiry is disabled.
 */
using System;
using Core.Container;
using Core.Tools;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Time;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;

[Export(typeof(IPendingOrderExpiryValidator), InstanceKind.NewInstancePerAppContainer)]
public class PendingOrderExpiryValidator : ReadyStatusWrapper, IPendingOrderExpiryValidator
{
    private readonly IUserTimeService _userTimeService;

    /// <summary>
    /// The base class is given the user time service too.
    /// </summary>
    public PendingOrderExpiryValidator(IUserTimeService userTimeService) : base(userTimeService)
    {
        _userTimeService = userTimeService;
    }

    /// <summary>
    /// Null when user time is unavailable.
    /// </summary>
    private DateTime? UserNow => _userTimeService.UserNow;

    public string? ValidateDate(bool isEnabled, DateTime expiryDate)
    {
        if (!isEnabled)
        {
            return null;
        }

        // If UserNow is null, the lifted comparison is false, so the date is reported invalid.
        return expiryDate >= UserNow?.Date
            ? null
            : MobileStrings.OrderWindow_PleaseEnterAValidDate;
    }

    public string? ValidateTime(bool isEnabled, DateTime expiryDate, TimeSpan expiryTime)
    {
        if (!isEnabled)
        {
            return null;
        }

        // Only a same-day expiry needs a time check; a null UserNow also makes this inequality
        // true, so it returns null.
        if (expiryDate != UserNow?.Date)
        {
            return null;
        }

        // Example: with the time of day at 14:30, an expiry of 14:32 leaves 2 minutes and passes;
        // 14:31 leaves exactly 1 minute, which is not greater, so it fails.
        var expiryTimeOfDay = expiryTime - (UserNow?.TimeOfDay);
        if (expiryTimeOfDay > 1.Minutes())
        {
            return null;
        }

        return MobileStrings.OrderWindow_PleaseEnterAValidTime;
    }
}
