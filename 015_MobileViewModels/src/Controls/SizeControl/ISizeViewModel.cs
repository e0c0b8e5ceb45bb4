/*
 * Top-level size control that pairs the values view model with a thread-safe size-kind source and
 * a limited-risk account flag.
 */
using Mobile.Domain.Sizes;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.SizeControl
{
    public interface ISizeViewModel : IViewModelWithValidation
    {
        ISizeValuesViewModel SizeValuesViewModel { get; }
        IThreadSafeValueSourceViewModel<UISizeKind> Kind { get; }
        bool IsLimitedRiskAccount { get; }
    }
}
