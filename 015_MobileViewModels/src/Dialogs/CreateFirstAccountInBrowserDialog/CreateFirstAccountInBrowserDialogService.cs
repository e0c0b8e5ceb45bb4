/*
 * Opens the first-account dialog and hands its outcome to the caller. Every ShowAsync call takes a
 * fresh view model from the factory, pushes it onto navigation and returns that view model's
 * ResultTask. The caller's await therefore ends with whatever result that one dialog delivers, and
 * the service keeps no state between calls.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.CreateFirstAccountInBrowserDialog
{
    /// <summary>
    /// Pushes a new dialog view model and waits for its result.
    /// </summary>
    [Export(typeof(ICreateFirstAccountInBrowserDialogService))]
    public class CreateFirstAccountInBrowserDialogService : ICreateFirstAccountInBrowserDialogService
    {
        private readonly Func<ICreateFirstAccountInBrowserDialogViewModel> _dialogViewModelFactory;
        private readonly INavigationService _navigationService;

        public CreateFirstAccountInBrowserDialogService(Func<ICreateFirstAccountInBrowserDialogViewModel> dialogViewModelFactory, INavigationService navigationService)
        {
            _dialogViewModelFactory = dialogViewModelFactory;
            _navigationService = navigationService;
        }

        public Task<CreateFirstAccountInBrowserDialogResult> ShowAsync()
        {
            var viewModel = _dialogViewModelFactory();
            // The dialog is pushed before the task is returned, so the caller awaits a dialog that
            // is already on screen.
            _navigationService.Push(viewModel);

            // The task is returned without being awaited here, so nothing in this method observes
            // or wraps the result.
            return viewModel.ResultTask;
        }
    }
}
