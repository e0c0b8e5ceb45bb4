using System;

namespace Mobile.Domain.Account
{
    /// <summary>
    /// Tells when the current trading account has become another account (not when the same one
    /// reconnects).
    /// </summary>
    public interface ITradingAccountSwitchedEventSource
    {
        event Action AccountSwitched;
    }
}
