/*
 * Adds symbol-based readouts to a protection input: balance percent, gross profit and estimated
 * price.
 */
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Base;

public interface ISymbolProtectionViewModel : IPipsValueProvider,
    IProtectionViewModel
{
    IThreadSafeValueSourceViewModel<string> BalancePercent { get; }
    string GrossProfit { get; }
    IThreadSafeValueSourceViewModel<decimal?> EstimatedPriceViewModel { get; }
    /// <summary>
    /// The new modifier hides IProtectionViewModel.PipsValue; one public property in an
    /// implementation satisfies both declarations.
    /// </summary>
    new decimal PipsValue { get; set; }
}
