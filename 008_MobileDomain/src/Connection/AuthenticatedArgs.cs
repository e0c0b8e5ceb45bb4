/*
 * Carries the trader account that was just authenticated to handlers of an authentication event.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Connection
{
    public class AuthenticatedArgs
    {
        public AuthenticatedArgs(ICIdTraderAccount account)
        {
            Account = account;
        }

        public ICIdTraderAccount Account { get; }
    }
}
