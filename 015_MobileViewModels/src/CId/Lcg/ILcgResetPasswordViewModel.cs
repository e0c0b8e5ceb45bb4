/*
 * The contract for the reset password screen: a navigable, validating, disposable view model that
 * raises property change events. It has an editable Email, a flag for a request that failed with
 * an error, and the title and analytics id. It has three ways in: Init, InitializeAsync with a
 * typed LcgResetPasswordViewModelParameter, and InitializeAsync with an untyped object.
 * IsSecondInitializationAllowed tells callers whether a second initialization may follow the
 * first.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId;
using Mobile.Domain.CId.ELRONEX;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Trading;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using System.ComponentModel;

namespace Mobile.ViewModels.CId.Lcg;

public interface ILcgResetPasswordViewModel : IViewModel, INotifyPropertyChanged, IViewModelWithValidation, IDisposable, INavigatableViewModel
{
    bool IsRequestFailedWithError { get; }
    string Email { get; set; }
    string AnalyticScreenId { get; }
    string Title { get; }
    Task InitializeAsync(object parameter);
    bool IsSecondInitializationAllowed { get; }
    Task InitializeAsync(LcgResetPasswordViewModelParameter parameter);
    void Init(LcgResetPasswordViewModelParameter parameter);
}
