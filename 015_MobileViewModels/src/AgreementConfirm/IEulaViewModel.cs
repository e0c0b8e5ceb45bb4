/*
 * Declares the dialog view model for the end-user agreement step. It offers a title and an
 * analytics screen id for display and tracking, plus MoreDetailsCommand and
 * AcknowledgeAndContinueCommand for the dialog's two actions.
 */
using System;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.AgreementConfirmation;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Dialogs;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Navigation;
using System.ComponentModel;

namespace Mobile.ViewModels.AgreementConfirm
{
    /// <summary>
    /// The dialog is disposable, so whoever opens it owns it and disposes it after it closes.
    /// </summary>
    public interface IEulaViewModel : IDialogViewModel, IDisposable
    {
        string AnalyticScreenId { get; }
        IMobileCommand MoreDetailsCommand { get; }
        IMobileCommand AcknowledgeAndContinueCommand { get; }
        string Title { get; }
    }
}
