/*
 * Creates a typed picker view model from the same arguments that IPickerNavigationService.PushFor
 * takes, including the "PickerView" default analytics id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.PickerPage;

public interface IPickerViewModelFactory
{
    IPickerViewModel<TResult> Create<TResult>(
        Func<string> titleGetter, 
        IEnumerable<TResult> items, 
        TResult preselectedItem, 
        IPublicCancellationToken cancellationToken,
        INotifyPropertyChanged footerDataContext = null,
        bool isMultipleChoice = false,
        string analyticScreenId = "PickerView");
}
