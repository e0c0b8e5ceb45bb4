/*
 * Display string of the invited traders count, with a change event and a reset for the local
 * counter.
 */
using System;

namespace Mobile.Domain.Repositories
{
    public interface IInvitedTradersCountRepository
    {
        string InvitedTradersCountDisplayString { get; }

        event Action InvitedTradersCountDisplayStringChanged;

        void ResetLocalCounter();
    }
}
