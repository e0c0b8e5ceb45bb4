/*
 * Page view model for creating a demo account, shown in the current app and exposing the demo
 * form.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount.Demo
{    
    public interface ICreateDemoAccountViewModel : IPageViewModel, IPageViewModelShownInCurrentApp
    {
        ICreateDemoAccountFormViewModel FormViewModel { get; }
    }
}
