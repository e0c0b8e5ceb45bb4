/*
 * Demo-account form memento that adds nothing to the shared base's stored settings.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.CreateAccount
{
  public class CreateDemoAccountMemento : CreateTradingAccountMementoBase
  {
  }
}
