using System.Threading.Tasks;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Accounts.EmailConfirmation
{
    public interface IEmailConfirmationViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        void OnCurrentCultureChanged();
        string ErrorMessage { get; }
        bool IsEmailConfirmed { get; }
    }
}
