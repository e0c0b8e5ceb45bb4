/*
 * A base for dialogs with submit and cancel commands. Each command runs a subclass hook and then
 * closes the dialog through the navigation service. Submit is gated by CanSubmit.
 */
using System.Threading.Tasks;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.Base
{
    /// <summary>
    ///     Simple dialog view model, do not allows updates of title and message.
    /// </summary>
    public abstract class SimpleDialogViewModelBase : DialogViewModelBase, ISimpleDialogViewModel
    {
        private readonly INavigationService _navigationService;

        protected SimpleDialogViewModelBase(
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
            INavigationService navigationService)
        {
            _navigationService = navigationService;

            CancelCommand = asyncMobileRelayCommandFactory.Create(
                OnCancelInternal, modelessDialogCommand: true);
            SubmitCommand = asyncMobileRelayCommandFactory.Create(OnSubmitInternal, CanSubmit,
                modelessDialogCommand: true);
        }

        public IAsyncMobileRelayCommand CancelCommand { get; }
        public IAsyncMobileRelayCommand SubmitCommand { get; }

        private async Task OnSubmitInternal()
        {
            // Close runs only after OnSubmit completes; if OnSubmit throws, Close is not reached
            // and the dialog stays open.
            await OnSubmit();
            Close();
        }

        private Task OnCancelInternal()
        {
            // OnCancel is synchronous, so the command receives an already completed task.
            OnCancel();
            Close();

            return Task.CompletedTask;
        }

        protected void Close()
        {
            // Also callable from subclasses, outside the two commands.
            _navigationService.TryDisposeAndClose(this);
        }

        protected abstract void OnCancel();

        protected abstract Task OnSubmit();

        /// <summary>
        /// By default submit is always allowed; override this to gate SubmitCommand.
        /// </summary>
        protected virtual bool CanSubmit()
        {
            return true;
        }

        public override void Dispose()
        {
            CancelCommand.Dispose();
            SubmitCommand.Dispose();
            base.Dispose();
        }
    }
}
