/*
 * A confirmation dialog that adds a command for a touch outside it. That command completes the
 * dialog with a result chosen from which buttons are visible.
 */
using System.Threading.Tasks;
using Core.Binding.Core;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.Base
{
    public class ModelessConfirmationDialogFragmentViewModel : ConfirmationDialogFragmentViewModelBase,
        IModelessConfirmationDialogFragmentViewModel
    {
        public ModelessConfirmationDialogFragmentViewModel(TaskCompletionSource<DialogButton> taskCompletionSource,
            string title, string content,
            string okButton, string cancelButton, INavigationService navigationService,
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
            : base(taskCompletionSource, title, content, okButton,
                cancelButton, navigationService, asyncMobileRelayCommandFactory)
        {
            TouchedOutsideCommand = new MobileRelayCommand(
                () =>
                {
                    // Cancel wins if its button is shown, else Accept if the OK button is shown,
                    // else Close; for example, a dialog with only an OK button completes with
                    // Accept.
                    var result = IsCancelButtonVisible ? DialogButton.Cancel :
                        IsOkButtonVisible ? DialogButton.Accept :
                        DialogButton.Close;

                    Complete(result);
                },
                modelessDialogCommand: true
            );
        }

        public IMobileCommand TouchedOutsideCommand { get; }

        public override string AnalyticScreenId => "ModelessConfirmationDialog";

        public override void Dispose()
        {
            // The command created in this class is disposed here, before the base class disposes
            // its own state.
            TouchedOutsideCommand.Dispose();
            base.Dispose();
        }
    }
}
