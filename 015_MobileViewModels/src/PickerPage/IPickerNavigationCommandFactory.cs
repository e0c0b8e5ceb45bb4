/*
 * Creates navigation commands that open a picker and pass the chosen item to onSuccessHandler. The
 * title, the items and the current value are passed as getters rather than fixed values. An
 * optional footer view model and a multiple-choice flag are also accepted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.PickerPage;

public interface IPickerNavigationCommandFactory
{
    INavigationCommand Create<TResult>(
        Action<TResult> onSuccessHandler, 
        Func<string> titleGetter, 
        string analyticScreenId,
        Func<IEnumerable<TResult>> currentItemsGetter, 
        Func<TResult> currentValueGetter = null, 
        INotifyPropertyChanged footerViewModel = null,
        bool isMultipleChoice = false);
    /// <summary>
    /// Same as the overload above, but without an analytics screen id argument.
    /// </summary>
    INavigationCommand Create<TResult>(
        Action<TResult> onSuccessHandler, 
        Func<string> titleGetter, 
        Func<IEnumerable<TResult>> currentItemsGetter, 
        Func<TResult> currentValueGetter = null, 
        INotifyPropertyChanged footerViewModel = null,
        bool isMultipleChoice = false);
}
