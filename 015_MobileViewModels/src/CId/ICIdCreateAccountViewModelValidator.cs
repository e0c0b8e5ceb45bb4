/*
 * An empty marker over IAbstractValidator, used to resolve the account creation validator.
 */
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CId;

public interface ICIdCreateAccountViewModelValidator : IAbstractValidator
{
}
