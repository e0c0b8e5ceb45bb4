using Mobile.ViewModels.Orders.Create.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;

/// <summary>
/// The saved default order sizes kept as volume (units).
/// </summary>
public interface INewOrdersVolumePersistenceService : INewOrdersPersistenceService
{
}
