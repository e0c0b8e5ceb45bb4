/*
 * Declares a nullable price value source that also takes a dirty value from outside through
 * SetDirtyValue.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Protection;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public interface IProtectionPriceValueSource : IValueSourcePerDependency<double?>
{
    void SetDirtyValue(double? dirtyValue);
}
