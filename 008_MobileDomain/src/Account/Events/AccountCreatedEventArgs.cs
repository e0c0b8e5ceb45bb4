/*
 * Carries a newly created trader account and the reason it was created; both are set once in the
 * constructor and are read-only afterwards.
 */
using System;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Account.Events
{
  public class AccountCreatedEventArgs : EventArgs
  {
    public AccountCreatedEventArgs(ICIdTraderAccount traderAccount, AccountCreationReason reason)
    {
      TraderAccount = traderAccount;
      Reason = reason;
    }

    public ICIdTraderAccount TraderAccount { get; }

    public AccountCreationReason Reason { get; }
  }
}
