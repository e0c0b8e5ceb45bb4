using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;

/// <summary>
/// Validates the amount of the add funds page.
/// </summary>
public interface IAddFundsValidator : IAbstractValidator
{
}
