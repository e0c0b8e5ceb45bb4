/*
 * Supplies the localized failure message for demo-account creation through
 * ICreateDemoAccountMessages. The class is exported as a multiple-instance service.
 */
using Core.Container;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.CreateAccount.TradingAccountsWindow.Pages.CreateAccount
{
  [Export(InstanceKind.MultipleInstances, typeof(ICreateDemoAccountMessages))]
  public class CreateDemoAccountMessages : ICreateDemoAccountMessages
  {
    public string CanNotCreateAccount => MobileStrings.CouldNotCreateDemoAccountIfTheProblemPersistsPleaseContactSupport;
  }
}
