/*
 * A confirmation dialog whose behaviour comes entirely from
 * ConfirmationDialogFragmentViewModelBase. It passes its arguments straight through, with
 * navigationLockedButCommandsShouldWork false unless set, and adds only a fixed analytics screen
 * id.
 */
using System.Threading.Tasks;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.Base
{
    public sealed class ModalConfirmationDialogFragmentViewModel : ConfirmationDialogFragmentViewModelBase,
        IModalConfirmationDialogFragmentViewModel
    {
        public ModalConfirmationDialogFragmentViewModel(TaskCompletionSource<DialogButton> taskCompletionSource,
            string title, string content,
            string okButton, string cancelButton, INavigationService navigationService,
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
            bool navigationLockedButCommandsShouldWork = false)
            : base(taskCompletionSource, title, content, okButton,
                cancelButton, navigationService, asyncMobileRelayCommandFactory, navigationLockedButCommandsShouldWork)
        {
        }

        /// <summary>
        /// A fixed id that tells this dialog apart from the modeless variant in analytics.
        /// </summary>
        public override string AnalyticScreenId => "ModalConfirmationDialog";
    }
}
