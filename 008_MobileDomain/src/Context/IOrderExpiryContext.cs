/*
 * Order expiry state: an enabled flag and an expiry time, each with its own change event, plus a
 * nullable UTC form of the time.
 */
using System;

namespace Mobile.Domain.Context
{
    public interface IOrderExpiryContext
    {
        bool IsEnabled { get; set; }
        DateTime ExpiryDateTime { get; set; }
        DateTime? UtcExpiryDateTime { get; }

        event Action IsEnabledChanged;
        event Action ExpiryDateTimeChanged;
    }
}
