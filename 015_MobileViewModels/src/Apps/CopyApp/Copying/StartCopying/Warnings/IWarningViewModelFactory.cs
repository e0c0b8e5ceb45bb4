/*
 * Creates start copying warning view models: one per rule kind, one for positions opening at once,
 * and one for the equity stop-loss that needs the selected account provider, while GetMessage
 * returns the text for a rule kind.
 */
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;

[SuppressMessage("ReSharper", "UnusedTypeParameter")]
public interface IWarningViewModelFactory
{
    IWarningViewModel CreateWarningViewModel(StartCopyRuleKind startCopyRuleKind);

    IWarningViewModel CreatePositionsWillImmediatelyOpenWarningViewModel();

    IWarningViewModel CreateEquityStopLossWillBeAppliedWarning(ISelectedAccountProvider selectedAccountProvider);

    string GetMessage(StartCopyRuleKind startCopyRuleKind);
}
