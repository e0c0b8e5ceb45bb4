/*
 * Subclasses supply the amount, the minimum, the available funds and the digit count read from the
 * view model. The constructor attaches the three checks as rules on the amount property and
 * registers the dependent properties with MobileValidatorBase. Each check returns null when it
 * passes and a localized message otherwise. Limits in the messages are formatted by the money
 * formatter to the model's precision.
 */
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

/// <summary>
/// Checks an amount of money for copying: not below the minimum, not above the available funds, under the largest
/// allowed value. A zero amount counts as not entered, and unknown funds skip their check.
/// </summary>
public abstract class CopyAmountValidatorBase<TViewModel> : MobileValidatorBase<TViewModel>
{
    /// <summary>
    /// Any amount equal to or above this value fails CheckMaximum. For example, 21474836 itself is
    /// rejected while 21474835.99 passes. This check does not exempt zero.
    /// </summary>
    private const decimal MaxAmount = 21474836m;
    private readonly IMoneyFormatter _moneyFormatter;

    protected CopyAmountValidatorBase(IMoneyFormatter moneyFormatter, string amountPropertyName, params string[] dependentPropertyNames)
    {
        _moneyFormatter = moneyFormatter;
        AddRule(amountPropertyName, CheckMinimum);
        AddRule(amountPropertyName, CheckMaximum);
        AddRule(amountPropertyName, CheckAvailableFunds);
        foreach (var propertyName in dependentPropertyNames)
            AddDependentProperty(propertyName);
    }

    protected abstract decimal GetAmount(TViewModel model);

    protected abstract decimal GetMinimum(TViewModel model);

    protected abstract decimal? GetAvailableFunds(TViewModel model);

    protected abstract int GetDigits(TViewModel model);

    private string? CheckMinimum(TViewModel model)
    {
        var min = GetMinimum(model);
        // With a minimum of 100, amounts of 0 and 150 give no error, while 50 gives the "equal or
        // greater than" message with 100 formatted to the model's digits.
        if (GetAmount(model) == decimal.Zero || GetAmount(model) >= min)
            return null;

        return string.Format(MobileStrings.TheAmountMustBeEqualOrGreaterThan_0_, _moneyFormatter.FormatWithPrecision(min, GetDigits(model)));
    }

    private string? CheckMaximum(TViewModel model) =>
        GetAmount(model) < MaxAmount ? null : MobileStrings.Copy_TheAmountExceedsTheMaxAllowedValue;

    private string? CheckAvailableFunds(TViewModel model)
    {
        var funds = GetAvailableFunds(model);
        // A negative funds value also skips the check. With funds of 500, an amount of 500 passes
        // and 600 fails, and the message shows 500 as the upper limit.
        if (GetAmount(model) == decimal.Zero || funds is null || funds < decimal.Zero || GetAmount(model) <= funds)
            return null;

        return string.Format(MobileStrings.TheAmountMustBeLessOrEqualThan_0_, _moneyFormatter.FormatWithPrecision(funds.Value, GetDigits(model)));
    }
}
