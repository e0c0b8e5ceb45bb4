/*
 * Backs a reset-password screen: it holds an email, validates it on each property change through
 * LcgResetPasswordViewModelValidator, and exposes a command that sends a forgot-password request
 * for that email. Each email change re-evaluates whether the command can run. On success it awaits
 * a "link sent" message box and then closes itself through navigation. A user error marks the
 * email as failed so validation flags it, while connection, technical and other errors only show a
 * dialog. Dispose cancels the token passed to any outstanding request.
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

namespace Mobile.ViewModels.CId.Lcg;

/// <summary>
/// Registered as an instance under both the interface and the concrete type, so either can be
/// resolved.
/// </summary>
[Export(InstanceKind.Instance, typeof(ILcgResetPasswordViewModel), typeof(LcgResetPasswordViewModel))]
public sealed class LcgResetPasswordViewModel : ViewModelWithValidation,
                                                ILcgResetPasswordViewModel
{
    private readonly IDialogService _dialogService;
    private readonly IThreadSafeField<string> _email;
    private readonly IForgotCIdPasswordService _forgotCIdPasswordService;
    private readonly INavigationService _navigationService;
    private readonly IPrivateCancellationToken _privateCancellationToken;

    public LcgResetPasswordViewModel(IBuildConfiguration buildConfiguration,
                                     IForgotCIdPasswordService forgotCIdPasswordService,
                                     IDialogService dialogService,
                                     INavigationService navigationService,
                                     IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                     IValidationAdapterFactory validationAdapterFactory)
        : base(LcgResetPasswordViewModelValidator.Instance, validationAdapterFactory, ValidationMode.OnPropertyChanged)
    {
        _forgotCIdPasswordService = forgotCIdPasswordService;
        _dialogService = dialogService;
        _navigationService = navigationService;
        _privateCancellationToken = privateCancellationTokenFactory.Create();

        // Every set of Email runs OnEmailChanged, which asks the command to re-query
        // CanResetPassword.
        _email = ThreadSafeFields.CreateMutable<string>(this, OnEmailChanged);

        PromptText = string.Format(MobileStrings.LcgResetPasswordView_PleaseEnterYour_0_Email,
                                   buildConfiguration.MiriNexIdName);

        ResetPasswordCommand = new MobileRelayCommand(ResetPassword, CanResetPassword);
    }

    /// <summary>
    /// Set only by a UserError response and cleared again by CanResetPassword; the validator reads
    /// it to report the email as invalid.
    /// </summary>
    public bool IsRequestFailedWithError { get; private set; }

    public string Email
    {
        get => _email.Get();
        set => _email.Set(value);
    }

    public string PromptText { get; }

    public IMobileCommand ResetPasswordCommand { get; }

    public string AnalyticScreenId => "LcgResetPassword";

    public string Title => MobileStrings.ResetPassword;

    public Task InitializeAsync(object parameter)
    {
        // A parameter of any other type, or null, falls back to an empty email, which leaves the
        // command disabled.
        return InitializeAsync(parameter as LcgResetPasswordViewModelParameter ??
                               new LcgResetPasswordViewModelParameter(string.Empty));
    }

    /// <summary>
    /// Never assigned, so it always reads false.
    /// </summary>
    public bool IsSecondInitializationAllowed { get; }

    public Task InitializeAsync(LcgResetPasswordViewModelParameter parameter)
    {
        Init(parameter);
        return Task.CompletedTask;
    }

    private void OnEmailChanged()
    {
        ResetPasswordCommand.RaiseCanExecuteChanged();
    }

    private bool CanResetPassword()
    {
        // Querying can-execute also clears the failed flag, so the first query after a user error
        // returns false and the next one can return true again.
        TryResetIsRequestFailedWithError(out bool wasRequestFailedWithError);

        return !wasRequestFailedWithError && Email.HasChars() && !HasErrors;
    }

    private void TryResetIsRequestFailedWithError(out bool oldValue)
    {
        oldValue = IsRequestFailedWithError;

        if (IsRequestFailedWithError)
        {
            IsRequestFailedWithError = false;
        }
    }

    private void ResetPassword()
    {
        // The returned promise is not awaited; results arrive through the callbacks, and Dispose
        // cancels the token to stop a request still running.
        _forgotCIdPasswordService.SendForgotPasswordRequestAsync(Email, _privateCancellationToken.PublicToken)
                                 .OnSuccess(OnResetPassword)
                                 .OnFailure(OnResetPasswordError);
    }

    private void OnResetPasswordError(ForgotPasswordResult result)
    {
        switch (result.ErrorCode)
        {
            case ErrorCode.UserError:
                // The flag must be set before the two notifications below: the Email change lets
                // validation see it and record an error, then the can-execute query reads it and
                // clears it.
                IsRequestFailedWithError = true;
                RaisePropertyChanged(nameof(Email));
                ResetPasswordCommand.RaiseCanExecuteChanged();
                break;
            case ErrorCode.ConnectionError:
                _dialogService.ShowMessageBoxAsync(MobileStrings.ConnectionError, MobileStrings.ConnectionErrorWithSuggestion, MobileStrings.OK);
                break;
            case ErrorCode.TechnicalError:
                _dialogService.ShowMessageBoxAsync(MobileStrings.TechnicalError, MobileStrings.TechnicalErrorCode4Description, MobileStrings.OK);
                break;
            default:
                // Falls back to an empty message when the result carries no error description.
                _dialogService.ShowMessageBoxAsync(MobileStrings.Error, result.Error?.Description ?? string.Empty, MobileStrings.OK);
                break;
        }
    }

    /// <summary>
    /// The close happens only after the user dismisses the message box.
    /// </summary>
    private async void OnResetPassword(ServerResult _)
    {
        await _dialogService.ShowMessageBoxAsync(MobileStrings.LinkSent,
                                                 MobileStrings.LcgResetPasswordView_PasswordResetLinkHasBeenSentToYourEmail,
                                                 MobileStrings.OK);

        _navigationService.TryDisposeAndClose(this);
    }

    public void Init(LcgResetPasswordViewModelParameter parameter)
    {
        // Goes through the Email setter, so the command's can-execute is re-evaluated for the
        // initial value.
        Email = parameter.Email;
    }

    public override void Dispose()
    {
        // Cancelled first, so an in-flight request is stopped before the command and the email
        // field are disposed.
        _privateCancellationToken.TryCancel();
        ResetPasswordCommand.Dispose();
        _email.Dispose();
        base.Dispose();
    }
}
