/*
 * Turns a start copying rule that blocks the start into a view model shown as an error. It reuses
 * the warning view model type and takes the text from the warning factory, so an error and a
 * warning for the same rule read the same.
 */
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Errors;

/// <summary>
/// The errors of the start copying screen: a rule's message marked as an error, with no tooltip.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IErrorViewModelFactory))]
public sealed class ErrorViewModelFactory : IErrorViewModelFactory
{
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
    private readonly IWarningViewModelFactory _warningViewModelFactory;

    public ErrorViewModelFactory(IWarningViewModelFactory warningViewModelFactory, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _warningViewModelFactory = warningViewModelFactory;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    /// <summary>
    /// A new instance is built on each call, and the relay command factory is handed through to it.
    /// </summary>
    public IWarningViewModel CreateErrorViewModel(StartCopyRuleKind startCopyRuleKind) =>
        new WarningViewModel(GetMessage(startCopyRuleKind), true, null, _mobileRelayCommandFactory);

    /// <summary>
    /// Delegates so that each rule's text is kept in one place.
    /// </summary>
    public string GetMessage(StartCopyRuleKind startCopyRuleKind) => _warningViewModelFactory.GetMessage(startCopyRuleKind);
}
