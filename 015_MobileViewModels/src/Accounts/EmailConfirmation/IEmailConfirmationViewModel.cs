/*
 * The view model for e-mail confirmation: a command that sends the link, texts and error state for
 * display, and a hook that refreshes texts after a culture change.
 */
using System.Threading.Tasks;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;
using Core.Binding.Core;

namespace Mobile.ViewModels.Accounts.EmailConfirmation
{
    public interface IEmailConfirmationViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        void OnCurrentCultureChanged();
        IMobileCommand SendConfirmationLinkCommand { get; }
        string SendConfirmationLinkButtonTitle { get; }
        string InformationText { get; }
        string ErrorMessage { get; }
        bool IsEmailConfirmed { get; }
    }
}
