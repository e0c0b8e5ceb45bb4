using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public interface IOrderIsValidValueSource : IValueSourcePerDependency<bool>
{
}
