/*
 * Registers all five stake dictionaries of the memento with the mapper. Each gets a getter lambda
 * to read it and a setter lambda that replaces the whole dictionary. A dictionary without a Map
 * call here is not part of this map.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;

public class NewOrdersStakePersistenceServiceMementoMap : ClassMap<NewOrdersStakePersistenceServiceMemento>
{
    public NewOrdersStakePersistenceServiceMementoMap()
    {
        Map(memento => memento.AutochartistDefaultStakesPerSymbol, (memento, value) => memento.AutochartistDefaultStakesPerSymbol = value);
        Map(memento => memento.CreateOrderDefaultStakesPerSymbol, (memento, value) => memento.CreateOrderDefaultStakesPerSymbol = value);
        Map(memento => memento.TwoSizesDefaultStakesPerSymbol, (memento, value) => memento.TwoSizesDefaultStakesPerSymbol = value);
        Map(memento => memento.TradingCentralDefaultStakesPerSymbol, (memento, value) => memento.TradingCentralDefaultStakesPerSymbol = value);
        Map(memento => memento.QuickTradePanelDefaultStakesPerSymbol, (memento, value) => memento.QuickTradePanelDefaultStakesPerSymbol = value);
    }
}
