/*
 * Pushes a picker page for the given items and returns a task that yields a DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.PickerPage
{
    public interface IPickerNavigationService
    {
        /// <summary>
        /// analyticScreenId defaults to "PickerView". The cancellation token lets the caller give
        /// up on the picker before a result arrives.
        /// </summary>
        Task<DialogResult<TResult>> PushFor<TResult>(
            Func<string> titleGetter, 
            IEnumerable<TResult> items, 
            TResult preselectedItem, 
            IPublicCancellationToken cancellationToken,
            INotifyPropertyChanged footerDataContext = null,
            bool isMultipleChoice = false,
            string analyticScreenId = "PickerView");
    }
}
