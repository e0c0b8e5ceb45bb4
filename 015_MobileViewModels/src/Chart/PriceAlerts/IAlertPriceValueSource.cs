/*
 * Per-dependency price value source that can also hold a dirty price, set through a nullable
 * argument and reported by IsDirty.
 */
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.PriceAlerts
{
    public interface IAlertPriceValueSource : IValueSourcePerDependency<double>
    {
        bool IsDirty { get; }
        void SetDirtyValue(double? dirtyValue);
    }
}
