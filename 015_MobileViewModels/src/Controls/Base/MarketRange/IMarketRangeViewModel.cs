/*
 * Editable market range value with min and max bounds, an enable switch, digits info and
 * validation.
 */
using Core.Binding.Core;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Base.MarketRange;

public interface IMarketRangeViewModel : IViewModelWithValidation
{
    decimal Value { get; set; }
    decimal MaxValue { get; }
    decimal MinValue { get; }
    bool IsEnabled { get; set; }
    bool IsAvailable { get; }
    /// <summary>
    /// IsAvailable and NotAvailableCommand let the view react when the range cannot be used.
    /// </summary>
    IMobileCommand NotAvailableCommand { get; }
    IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel { get; }
}
