/*
 * Supplies the localized failure message for live-account creation through
 * ICreateLiveAccountMessages. The class is exported as a multiple-instance service.
 */
using Core.Container;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.CreateAccount.TradingAccountsWindow.Pages.CreateAccount
{
  [Export(InstanceKind.MultipleInstances, typeof(ICreateLiveAccountMessages))]
  public class CreateLiveAccountMessages : ICreateLiveAccountMessages
  {
    public string CanNotCreateAccount => MobileStrings.AccountWindow_CouldNotCreateLiveAccountIfTheProblemPersistsPleaseContactSupport;
  }
}
