/*
 * The contract that sign-in style screens share: a validating, disposable view model that raises
 * property change events, with a language picker, a troubleshooting command, a title and an
 * analytics screen id.
 */
using System;
using System.Threading.Tasks;
using Mobile.ViewModels.Controls.SelectLanguageControl;
using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;
using Mobile.ViewModels.Validation;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.CId;

public interface IAuthenticationViewModelBase : IViewModel, INotifyPropertyChanged, IViewModelWithValidation, IDisposable
{
    ISelectLanguageControlViewModel SelectLanguageControlViewModel { get; }
    ITroubleshootingClickCommand TroubleshootingClickCommand { get; }
    string Title { get; }
    string AnalyticScreenId { get; }
}
