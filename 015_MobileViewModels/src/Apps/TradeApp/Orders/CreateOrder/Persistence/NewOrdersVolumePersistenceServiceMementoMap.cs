/*
 * Maps five string-to-decimal dictionaries of the volume persistence memento, one per order entry
 * point, by giving the mapper each property's name, getter and setter.
 */
using System.Collections.Generic;
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence
{
    public class NewOrdersVolumePersistenceServiceMementoMap : ClassMap<NewOrdersVolumePersistenceServiceMemento>
    {
        public NewOrdersVolumePersistenceServiceMementoMap()
        {
            // The property name taken with nameof is the mapping name, so renaming a memento
            // property also changes the name it is mapped under.
            Map<Dictionary<string, decimal>>(
                nameof(NewOrdersVolumePersistenceServiceMemento.AutochartistDefaultVolumesPerSymbol),
                memento => memento.AutochartistDefaultVolumesPerSymbol,
                (memento, value) => memento.AutochartistDefaultVolumesPerSymbol = value);
            // Each mapping replaces the whole dictionary through the setter instead of merging
            // entries into the existing one.
            Map<Dictionary<string, decimal>>(nameof(NewOrdersVolumePersistenceServiceMemento.CreateOrderDefaultVolumesPerSymbol), memento => memento.CreateOrderDefaultVolumesPerSymbol, (memento, value) => memento.CreateOrderDefaultVolumesPerSymbol = value);
            Map<Dictionary<string, decimal>>(nameof(NewOrdersVolumePersistenceServiceMemento.TwoSizesDefaultVolumesPerSymbol), memento => memento.TwoSizesDefaultVolumesPerSymbol, (memento, value) => memento.TwoSizesDefaultVolumesPerSymbol = value);
            Map<Dictionary<string, decimal>>(
                nameof(NewOrdersVolumePersistenceServiceMemento.TradingCentralDefaultVolumesPerSymbol),
                memento => memento.TradingCentralDefaultVolumesPerSymbol,
                (memento, value) => memento.TradingCentralDefaultVolumesPerSymbol = value);
            Map<Dictionary<string, decimal>>(
                nameof(NewOrdersVolumePersistenceServiceMemento.QuickTradePanelDefaultVolumesPerSymbol),
                memento => memento.QuickTradePanelDefaultVolumesPerSymbol,
                (memento, value) => memento.QuickTradePanelDefaultVolumesPerSymbol = value);
        }
    }
}
