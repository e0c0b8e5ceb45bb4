/*
 * Creates a picker view model through its factory, pushes it on the navigation stack and returns
 * that view model's result task without awaiting it, so the caller decides whether to wait.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.PickerPage
{
    /// <summary>
    /// Opens a picker page on top of the current screen and answers with what the user picked there.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IPickerNavigationService))]
    public sealed class PickerNavigationService : IPickerNavigationService
    {
        private readonly IPickerViewModelFactory _pickerViewModelFactory;
        private readonly INavigationService _navigationService;

        public PickerNavigationService(IPickerViewModelFactory pickerViewModelFactory, INavigationService navigationService)
        {
            _pickerViewModelFactory = pickerViewModelFactory;
            _navigationService = navigationService;
        }

        public Task<DialogResult<TResult>> PushFor<TResult>(Func<string> titleGetter, IEnumerable<TResult> items, TResult preselectedItem,
            IPublicCancellationToken cancellationToken, INotifyPropertyChanged footerDataContext = null, bool isMultipleChoice = false,
            string analyticScreenId = "PickerView")
        {
            // All options pass through unchanged. The view model, not this service, decides when
            // the task completes, so the caller's await lasts until the user picks, the page is
            // disposed or the token is cancelled.
            var pickerViewModel = _pickerViewModelFactory.Create(titleGetter, items, preselectedItem, cancellationToken, footerDataContext,
                isMultipleChoice, analyticScreenId);
            _navigationService.Push(pickerViewModel);
            return pickerViewModel.ResultTask;
        }
    }
}
