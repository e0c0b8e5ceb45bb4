/*
 * Creates picker view models for any result type. Every option passes through unchanged, and the
 * factory adds the shared navigation service, which each picker uses to close itself once it
 * completes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.PickerPage
{
    [Export(InstanceKind.Singleton, typeof(IPickerViewModelFactory))]
    public sealed class PickerViewModelFactory : IPickerViewModelFactory
    {
        private readonly INavigationService _navigationService;

        public PickerViewModelFactory(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public IPickerViewModel<TResult> Create<TResult>(Func<string> titleGetter, IEnumerable<TResult> items, TResult preselectedItem,
            IPublicCancellationToken cancellationToken, INotifyPropertyChanged footerDataContext = null, bool isMultipleChoice = false,
            string analyticScreenId = "PickerView")
        {
            // A new picker is created on every call, and the factory keeps no reference to it.
            return new PickerViewModel<TResult>(titleGetter, items, preselectedItem, cancellationToken, footerDataContext, isMultipleChoice,
                analyticScreenId, _navigationService);
        }
    }
}
