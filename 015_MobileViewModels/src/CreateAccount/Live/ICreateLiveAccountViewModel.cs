/*
 * Page view model for creating a live account, shown in the current app and exposing the live
 * form.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount.Live;

public interface ICreateLiveAccountViewModel : IPageViewModel, IPageViewModelShownInCurrentApp
{
    ICreateLiveAccountFormViewModel FormViewModel { get; }
}
