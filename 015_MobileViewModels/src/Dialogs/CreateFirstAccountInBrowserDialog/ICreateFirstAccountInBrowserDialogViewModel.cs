/*
 * Contract for a disposable dialog that offers commands to open live or demo account creation and
 * ChangeCTraderIdCommand, together with a title, content text, a prop-trading broker flag and an
 * analytic screen id. ResultTask carries the dialog's outcome.
 */
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application;
using Mobile.Domain.Connection.Managers;
using Mobile.Domain.Persistence;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Dialogs.CreateAccount;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Dialogs.CreateFirstAccountInBrowserDialog
{
    public interface ICreateFirstAccountInBrowserDialogViewModel : Mobile.ViewModels.Dialogs.Base.IDialogViewModel, IDisposable
    {
        string AnalyticScreenId { get; }
        IMobileCommand OpenLiveAccountCommand { get; }
        IMobileCommand OpenDemoAccountCommand { get; }
        IMobileCommand ChangeCTraderIdCommand { get; }
        string Title { get; }
        string Content { get; }
        bool IsPropTradingBroker { get; }
        /// <summary>
        /// CreateFirstAccountInBrowserDialogService.ShowAsync returns this task as it is, so its
        /// completion is exactly what that service's callers await.
        /// </summary>
        Task<CreateFirstAccountInBrowserDialogResult> ResultTask { get; }
    }
}
