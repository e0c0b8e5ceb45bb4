/*
 * Contract for raising an account-created event and subscribing to it through AccountCreated.
 */
using System;

namespace Mobile.Domain.Account.Events
{
  public interface IAccountCreatedEventSource
  {
    void Raise(AccountCreatedEventArgs args);
    event Action<AccountCreatedEventArgs> AccountCreated;
  }
}
