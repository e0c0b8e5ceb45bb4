/*
 * Shared shape of a protection input edited in pips, such as a stop loss, with an enable switch,
 * nullable min and max bounds, a default value and digits info.
 */
using Mobile.Domain.Symbols;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Base;

public interface IProtectionViewModel : IViewModelWithValidation
{
    bool IsEnabled { get; set; }
    decimal PipsValue { get; set; }
    decimal? MaxPipsValue { get; }
    decimal? MinPipsValue { get; }
    decimal PipsDefaultValue { get; }
    IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel { get; }
}
