/*
 * Validator for a size view model, adding nothing to the base.
 */
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.SizeControl;

public interface ISizeViewModelValidator : IAbstractValidator
{
}
