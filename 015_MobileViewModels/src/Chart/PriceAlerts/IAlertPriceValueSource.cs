using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.PriceAlerts
{
    public interface IAlertPriceValueSource : IValueSourcePerDependency<double>
    {
        bool IsDirty { get; }
        void SetDirtyValue(double? dirtyValue);
    }
}
