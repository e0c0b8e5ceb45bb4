/*
 * Maps a start copy rule kind to an error, either as a warning view model or as its message text.
 */
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Errors;

public interface IErrorViewModelFactory
{
    IWarningViewModel CreateErrorViewModel(StartCopyRuleKind startCopyRuleKind);

    string GetMessage(StartCopyRuleKind startCopyRuleKind);
}
