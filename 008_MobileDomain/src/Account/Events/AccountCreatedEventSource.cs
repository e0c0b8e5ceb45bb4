/*
 * Registered as a singleton, it is the one shared place where account creation is announced: Raise
 * forwards its args to every AccountCreated subscriber through the Raise extension.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Domain.Account.Events
{
  [Export(InstanceKind.Singleton, typeof(IAccountCreatedEventSource))]
  public sealed class AccountCreatedEventSource : IAccountCreatedEventSource
  {
    public event Action<AccountCreatedEventArgs> AccountCreated;

    public void Raise(AccountCreatedEventArgs args)
    {
      AccountCreated.Raise(args);
    }
  }
}
