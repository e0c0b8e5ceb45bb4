/*
 * Validates a size view model by registering one rule on its Value property. The rule passes the
 * value and the view model's constraints to the domain size validator and returns that validator's
 * string result.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.SizeControl;

[Export(InstanceKind.SingleInstancePerOwner, typeof(ISizeViewModelValidator))]
public class SizeViewModelValidator : MobileValidatorBase<ISizeValuesViewModel>, ISizeViewModelValidator
{
    private readonly ISizeValidator _sizeValidator;

    public SizeViewModelValidator(ISizeValidator sizeValidator)
    {
        _sizeValidator = sizeValidator;
        // The rule is tied to the Value property name, so only changes to Value are checked
        // against it.
        AddRule(nameof(ISizeValuesViewModel.Value), ValidateValue);
    }

    private string ValidateValue(ISizeValuesViewModel viewModel)
    {
        return _sizeValidator.Validate(viewModel.Value, viewModel.Constraints);
    }
}
