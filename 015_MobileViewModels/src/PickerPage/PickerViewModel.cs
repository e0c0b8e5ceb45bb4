/*
 * Holds the picker page's state: a snapshot of the items, the current selection and a task
 * completion source whose task the callers await. The first completion wins, whether it comes from
 * a pick, from ApplyCommand, from the caller's token or from disposal; later attempts are ignored.
 * Completing with a result also asks navigation to dispose and close the page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.PickerPage
{
    /// <summary>
    /// A page listing items to pick from. With single choice, picking an item answers at once; with multiple
    /// choice, ApplyCommand answers with the selected item. Leaving the page, disposing it or the caller's
    /// cancellation answers with a cancelled result.
    /// </summary>
    public sealed class PickerViewModel<TResult> : ViewModel, IPickerViewModel<TResult>, ITitleProvider
    {
        private readonly Func<string> _titleGetter;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// RunContinuationsAsynchronously keeps the awaiting code from running inside the setter or
        /// the cancellation callback that completes the task.
        /// </summary>
        private readonly TaskCompletionSource<DialogResult<TResult>> _result = new(TaskCreationOptions.RunContinuationsAsynchronously);
        private readonly CancellationTokenRegistration _cancellationRegistration;
        /// <summary>
        /// Stored as object so the view can set any item, or null. ApplyCommand and single-choice
        /// completion act only when the value is a TResult.
        /// </summary>
        private object _selectedItem;

        public PickerViewModel(
            Func<string> titleGetter,
            IEnumerable<TResult> items,
            TResult preselectedItem,
            IPublicCancellationToken cancellationToken,
            INotifyPropertyChanged footerDataContext,
            bool isMultipleChoice,
            string analyticScreenId,
            INavigationService navigationService)
        {
            _titleGetter = titleGetter;
            _navigationService = navigationService;
            // The items are copied once, so later changes to the source sequence do not reach the
            // page.
            ItemsSource = items.ToArray();
            _selectedItem = preselectedItem;
            FooterDataContext = footerDataContext;
            IsMultipleChoice = isMultipleChoice;
            AnalyticScreenId = analyticScreenId;
            // Can-execute requires a TResult. A null selection fails the is test, so Apply stays
            // disabled until something is selected.
            ApplyCommand = new MobileRelayCommand(() => Complete(DialogResult.Success((TResult)_selectedItem)), () => _selectedItem is TResult);
            // When the caller's token fires, the result becomes cancelled; the page itself is not
            // closed here.
            _cancellationRegistration = cancellationToken.SystemThreadingToken.Register(() => _result.TrySetResult(DialogResult.Cancel<TResult>()));
        }

        public string Title => _titleGetter();

        public string AnalyticScreenId { get; }

        public Type ItemType => typeof(TResult);

        public IEnumerable ItemsSource { get; }

        public bool IsMultipleChoice { get; }

        public INotifyPropertyChanged FooterDataContext { get; }

        public IMobileCommand ApplyCommand { get; }

        public Task<DialogResult<TResult>> ResultTask => _result.Task;

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                // With single choice, tapping the item already selected picks it too (and closes the page).
                if (!Equals(_selectedItem, value))
                {
                    _selectedItem = value;
                    RaisePropertyChanged(nameof(SelectedItem));
                    ApplyCommand.RaiseCanExecuteChanged();
                }

                // This check runs even when the value did not change. A value that is not a
                // TResult, such as null, completes nothing.
                if (!IsMultipleChoice && value is TResult picked)
                    Complete(DialogResult.Success(picked));
            }
        }

        private void Complete(DialogResult<TResult> result)
        {
            // TrySetResult is used because cancellation or disposal may already have completed the
            // task.
            _result.TrySetResult(result);
            _navigationService.TryDisposeAndClose(this);
        }

        public override void Dispose()
        {
            // Leaving the page without a pick ends any await with Cancel; when a result already
            // exists, this does nothing.
            _result.TrySetResult(DialogResult.Cancel<TResult>());
            // Removes the callback so the caller's token no longer refers to this page.
            _cancellationRegistration.Dispose();
            ApplyCommand.Dispose();
            base.Dispose();
        }
    }
}
