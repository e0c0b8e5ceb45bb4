/*
 * Gives the current trader account and a current-or-last fallback, with readiness and a
 * no-argument change event after which subscribers re-read.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.User
{
    public interface ICurrentTraderAccountProvider : IReadyStatusProviderExtended
    {
        ICIdTraderAccount CurrentTraderAccount { get; }
        ICIdTraderAccount CurrentOrLastTraderAccount { get; }
        event Action CurrentTraderAccountChanged;
    }
}
