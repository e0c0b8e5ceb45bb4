/*
 * Reports suspension for a named broker or the current one, and raises Changed.
 */
using System;

namespace Mobile.Domain.Broker
{
    public interface IBrokerIsSuspendedProvider
    {
        bool IsSuspended(string immutableSimplifiedBrokerName);
        bool IsCurrentBrokerSuspended();
        event Action Changed;
    }
}
