/*
 * Exposes the nullable current size, its label, its constraints and a thread-safe source of
 * predefined size items, plus the inherited validation members.
 */
using Mobile.Domain.Symbols;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.SizeControl
{
    public interface ISizeValuesViewModel : IViewModelWithValidation
    {
        decimal? Value { get; }
        string Label { get; }
        IThreadSafeValueSourceViewModel<IEnumerable<SizeControlItem>> PredefinedValues { get; }
        ISizeConstraints Constraints { get; }
    }
}
