using System.Threading.Tasks;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.Base
{
    /// <summary>
    /// A dialog with a title, a text and up to two buttons. The answer goes to the task completion
    /// source: Accept for OK, Cancel for Cancel, Close when the dialog goes away unanswered. A button
    /// whose text is empty is hidden.
    /// </summary>
    public abstract class ConfirmationDialogFragmentViewModelBase : SimpleDialogViewModelBase, IConfirmationDialogFragmentViewModelBase
    {
        private readonly TaskCompletionSource<DialogButton> _taskCompletionSource;

        protected ConfirmationDialogFragmentViewModelBase(TaskCompletionSource<DialogButton> taskCompletionSource,
            string title, string content,
            string okButton, string cancelButton, INavigationService navigationService,
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
            bool navigationLockedButCommandsShouldWork = false)
            : base(asyncMobileRelayCommandFactory, navigationService)
        {
            _taskCompletionSource = taskCompletionSource;
            Title = title;
            Content = content;
            OkButtonText = okButton;
            CancelButtonText = cancelButton;
            NavigationLockedButCommandsShouldWork = navigationLockedButCommandsShouldWork;
        }

        public override string Title { get; }

        public string Content { get; }

        public string OkButtonText { get; }

        public string CancelButtonText { get; }

        public bool IsOkButtonVisible => !string.IsNullOrEmpty(OkButtonText);

        public bool IsCancelButtonVisible => !string.IsNullOrEmpty(CancelButtonText);

        /// <summary>
        /// Set for dialogs shown while navigation is locked: their buttons must still work.
        /// </summary>
        public bool NavigationLockedButCommandsShouldWork { get; }

        /// <summary>
        /// Gives the answer and closes the dialog. Only the first answer counts.
        /// </summary>
        protected void Complete(DialogButton result)
        {
            _taskCompletionSource.TrySetResult(result);
            Close();
        }

        protected override Task OnSubmit()
        {
            _taskCompletionSource.TrySetResult(DialogButton.Accept);
            return Task.CompletedTask;
        }

        protected override void OnCancel()
        {
            _taskCompletionSource.TrySetResult(DialogButton.Cancel);
        }

        public override void Dispose()
        {
            // A dialog removed without an answer (e.g. by navigation) still ends the caller's wait.
            _taskCompletionSource.TrySetResult(DialogButton.Close);
            base.Dispose();
        }
    }
}
