using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Validation;

/// <summary>
/// Validates the start copying page: account, amount and the strategy's minimum investment.
/// </summary>
public interface IStartCopyingViewModelValidator : IAbstractValidator
{
}
