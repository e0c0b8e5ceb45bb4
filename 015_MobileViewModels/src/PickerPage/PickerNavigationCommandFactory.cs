/*
 * Wraps a picker round trip in a navigation command. When the command runs, it asks the lazily
 * resolved picker navigation service to push a picker, waits for the result and calls the success
 * handler only when the user picked something. The items and the current value are read through
 * getters each time the command runs, not when it is created, so the picker always starts from the
 * state of that moment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.PickerPage;

/// <summary>
/// A command that pushes the picker page with the items and value of the moment and hands a picked item to the
/// handler; a cancelled picker calls nothing.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IPickerNavigationCommandFactory))]
public sealed class PickerNavigationCommandFactory : IPickerNavigationCommandFactory
{
    private readonly INavigationCommandFactory _navigationCommandFactory;
    /// <summary>
    /// Lazy defers resolving the picker service until the first command runs.
    /// </summary>
    private readonly Lazy<IPickerNavigationService> _pickerNavigationService;

    public PickerNavigationCommandFactory(INavigationCommandFactory navigationCommandFactory, Lazy<IPickerNavigationService> pickerNavigationService)
    {
        _navigationCommandFactory = navigationCommandFactory;
        _pickerNavigationService = pickerNavigationService;
    }

    public INavigationCommand Create<TResult>(Action<TResult> onSuccessHandler, Func<string> titleGetter, string analyticScreenId,
        Func<IEnumerable<TResult>> currentItemsGetter, Func<TResult> currentValueGetter = null, INotifyPropertyChanged footerViewModel = null,
        bool isMultipleChoice = false)
    {
        return _navigationCommandFactory.Create(async () =>
        {
            // ToArray takes one snapshot of the items per run. Without a value getter, the picker
            // starts from the type's default. The picker gets no cancellation token of its own.
            var result = await _pickerNavigationService.Value.PushFor(titleGetter, currentItemsGetter().ToArray(),
                currentValueGetter != null ? currentValueGetter() : default, PublicCancellationToken.None, footerViewModel, isMultipleChoice,
                analyticScreenId);
            if (result.IsSuccess)
            {
                onSuccessHandler(result.Value);
            }
        });
    }

    public INavigationCommand Create<TResult>(Action<TResult> onSuccessHandler, Func<string> titleGetter, Func<IEnumerable<TResult>> currentItemsGetter,
        Func<TResult> currentValueGetter = null, INotifyPropertyChanged footerViewModel = null, bool isMultipleChoice = false)
    {
        // This overload uses the analytic screen id "PickerView", the same default that the picker
        // service and the factory use.
        return Create(onSuccessHandler, titleGetter, "PickerView", currentItemsGetter, currentValueGetter, footerViewModel, isMultipleChoice);
    }
}
