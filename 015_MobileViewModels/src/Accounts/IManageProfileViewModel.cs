/*
 * The profile management screen: two commands for credentials and sessions, a title, and the
 * screen id used for analytics.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.ManageAccount;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Accounts
{
    public interface IManageProfileViewModel : IViewModel, INavigatableViewModel, ITitleProvider, IDisposable
    {
        IMobileCommand ManageCredentialsCommand { get; }
        IMobileCommand ManageSessionsCommand { get; }
        string Title { get; }
        string AnalyticScreenId { get; }
    }
}
