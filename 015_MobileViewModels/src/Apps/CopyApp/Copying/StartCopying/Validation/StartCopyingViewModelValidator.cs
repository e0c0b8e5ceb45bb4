using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Validation;

/// <summary>
/// Checks the amount to copy with: not below the strategy's minimum investment (an unknown minimum skips it), not
/// above the available funds, under the largest allowed value.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IStartCopyingViewModelValidator))]
public sealed class StartCopyingViewModelValidator(IMoneyFormatter moneyFormatter)
    : CopyAmountValidatorBase<IStartCopyingViewModel>(moneyFormatter, nameof(IStartCopyingViewModel.Amount),
        nameof(IStartCopyingViewModel.AvailableFunds), nameof(IStartCopyingViewModel.MinInvestmentInAccountCurrency)), IStartCopyingViewModelValidator
{
    protected override decimal GetAmount(IStartCopyingViewModel model) => model.Amount;

    protected override decimal GetMinimum(IStartCopyingViewModel model) => model.MinInvestmentInAccountCurrency ?? 0m;

    protected override decimal? GetAvailableFunds(IStartCopyingViewModel model) => model.AvailableFunds;

    protected override int GetDigits(IStartCopyingViewModel model) => model.AssetDigits;
}
