using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Validation;

/// <summary>
/// Checks the amount to copy with: not below the strategy's minimum investment, not above the
/// available funds, under the largest allowed value. A zero amount counts as not entered, and an
/// unknown minimum or unknown funds skip their checks.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IStartCopyingViewModelValidator))]
public sealed class StartCopyingViewModelValidator : MobileValidatorBase<IStartCopyingViewModel>, IStartCopyingViewModelValidator
{
    private const decimal MaxAmount = 21474836m;
    private readonly IMoneyFormatter _moneyFormatter;

    public StartCopyingViewModelValidator(IMoneyFormatter moneyFormatter)
    {
        _moneyFormatter = moneyFormatter;
        AddRule(nameof(IStartCopyingViewModel.Amount), CheckMinimum);
        AddRule(nameof(IStartCopyingViewModel.Amount), CheckMaximum);
        AddRule(nameof(IStartCopyingViewModel.Amount), CheckAvailableFunds);
        AddDependentProperty(nameof(IStartCopyingViewModel.AvailableFunds));
        AddDependentProperty(nameof(IStartCopyingViewModel.MinInvestmentInAccountCurrency));
    }

    private string? CheckMinimum(IStartCopyingViewModel model)
    {
        var min = model.MinInvestmentInAccountCurrency ?? 0m;
        if (model.Amount == decimal.Zero || model.Amount >= min)
            return null;

        return string.Format(MobileStrings.TheAmountMustBeEqualOrGreaterThan_0_, _moneyFormatter.FormatWithPrecision(min, model.AssetDigits));
    }

    private static string? CheckMaximum(IStartCopyingViewModel model) =>
        model.Amount < MaxAmount ? null : MobileStrings.Copy_TheAmountExceedsTheMaxAllowedValue;

    private string? CheckAvailableFunds(IStartCopyingViewModel model)
    {
        var funds = model.AvailableFunds;
        if (model.Amount == decimal.Zero || funds is null || funds < decimal.Zero || model.Amount <= funds)
            return null;

        return string.Format(MobileStrings.TheAmountMustBeLessOrEqualThan_0_, _moneyFormatter.FormatWithPrecision(funds.Value, model.AssetDigits));
    }
}
