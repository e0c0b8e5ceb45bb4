using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;

/// <summary>
/// Checks the amount to add: at least the currency's smallest unit, not above the available funds,
/// under the largest allowed value. A zero amount counts as not entered, and unknown funds skip
/// their check.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAddFundsValidator))]
public sealed class AddFundsValidator : MobileValidatorBase<IAddFundsViewModel>, IAddFundsValidator
{
    private const decimal MaxAmount = 21474836m;
    private readonly IMoneyFormatter _moneyFormatter;

    public AddFundsValidator(IMoneyFormatter moneyFormatter)
    {
        _moneyFormatter = moneyFormatter;
        AddRule(nameof(IAddFundsViewModel.Amount), CheckMinimum);
        AddRule(nameof(IAddFundsViewModel.Amount), CheckMaximum);
        AddRule(nameof(IAddFundsViewModel.Amount), CheckAvailableFunds);
        AddDependentProperty(nameof(IAddFundsViewModel.AvailableFunds));
    }

    private static int GetDigits(IAddFundsViewModel model) => model.CurrencyDigitsViewModel?.Value ?? 0;

    private string? CheckMinimum(IAddFundsViewModel model)
    {
        // The smallest unit of the currency: 2 digits give 0.01.
        var min = (decimal)System.Math.Pow(10, -GetDigits(model));
        if (model.Amount == decimal.Zero || model.Amount >= min)
            return null;

        return string.Format(MobileStrings.TheAmountMustBeEqualOrGreaterThan_0_, _moneyFormatter.FormatWithPrecision(min, GetDigits(model)));
    }

    private static string? CheckMaximum(IAddFundsViewModel model) =>
        model.Amount < MaxAmount ? null : MobileStrings.Copy_TheAmountExceedsTheMaxAllowedValue;

    private string? CheckAvailableFunds(IAddFundsViewModel model)
    {
        var funds = model.AvailableFunds;
        if (model.Amount == decimal.Zero || funds is null || funds < decimal.Zero || model.Amount <= funds)
            return null;

        return string.Format(MobileStrings.TheAmountMustBeLessOrEqualThan_0_, _moneyFormatter.FormatWithPrecision(funds.Value, GetDigits(model)));
    }
}
