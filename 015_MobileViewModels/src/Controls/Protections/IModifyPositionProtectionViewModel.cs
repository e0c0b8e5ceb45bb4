/*
 * Protection input for modifying a position, adding a settable price and thread-safe readouts of
 * balance percent, profit and estimated distance.
 */
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Protections;

public interface IModifyPositionProtectionViewModel : IProtectionViewModel
{
    decimal Price { get; set; }
    IThreadSafeValueSourceViewModel<decimal?> BalancePercent { get; }
    IThreadSafeValueSourceViewModel<string> Profit { get; }
    IThreadSafeValueSourceViewModel<decimal?> EstimatedDistance { get; }
}
