using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

/// <summary>
/// Errors are stored as IWarningViewModel items, the same type the warnings lists use.
/// </summary>
public interface IStartCopyingErrorsViewModel : IViewModelWithValidation
{
    /// <summary>
    /// Gets error text
    /// </summary>
    string ErrorText { get; }

    /// <summary>
    /// Gets value indicating whether it is possible to start copy
    /// </summary>
    bool CanStartCopy { get; }

    /// <summary>
    /// Gets collection of <see cref="IWarningViewModel"/> items
    /// </summary>
    UIThreadCollection<IWarningViewModel> ErrorViewModels { get; }
}
