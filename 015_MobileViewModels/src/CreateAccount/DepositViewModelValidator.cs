/*
 * Validates the deposit Value and returns a localized message when a rule fails or null when it
 * passes. The lower check reads the model's current MinValue on each run, while the upper check
 * uses the maxValue captured at construction.
 */
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount
{
  public class DepositViewModelValidator : MobileValidatorBase<IDepositViewModel>
  {
    public DepositViewModelValidator(decimal minValue, decimal maxValue)
    {
      // Example: with MinValue 0.00000001, a Value of 0 fails and the message is formatted with
      // that minimum.
      AddRule(nameof(IDepositViewModel.Value),
              model => model.Value < model.MinValue
                       ? string.Format(MobileStrings.PleaseUseAnumericValueOver_0, model.MinValue)
                       : null);
      // Example: with the default cap, a Value of 1,000,001 fails and the message is formatted
      // with 1000000.
      AddRule(nameof(IDepositViewModel.Value),
              model => model.Value > maxValue
                       ? string.Format(MobileStrings.PleaseUseAnumericValueLessThan_0, maxValue)
                       : null);
      AddRule(nameof(IDepositViewModel.Value),
              model =>
              {
                var x = model.Value;

                return null;
              });
    }
  }
}
