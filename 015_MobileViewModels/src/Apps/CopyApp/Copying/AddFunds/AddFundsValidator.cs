using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;

/// <summary>
/// Checks the amount to add: at least the currency's smallest unit (2 digits give 0.01), not above the available
/// funds, under the largest allowed value.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAddFundsValidator))]
public sealed class AddFundsValidator(IMoneyFormatter moneyFormatter)
    : CopyAmountValidatorBase<IAddFundsViewModel>(moneyFormatter, nameof(IAddFundsViewModel.Amount), nameof(IAddFundsViewModel.AvailableFunds)), IAddFundsValidator
{
    protected override decimal GetAmount(IAddFundsViewModel model) => model.Amount;

    protected override decimal GetMinimum(IAddFundsViewModel model) => (decimal)System.Math.Pow(10, -GetDigits(model));

    protected override decimal? GetAvailableFunds(IAddFundsViewModel model) => model.AvailableFunds;

    protected override int GetDigits(IAddFundsViewModel model) => model.CurrencyDigitsViewModel?.Value ?? 0;
}
