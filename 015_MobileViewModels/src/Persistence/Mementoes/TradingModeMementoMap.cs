/*
 * Maps TradingModeMemento's AssetClassTradingMode under the key "VolumeSize", stored as an integer
 * through EnumToIntConverter.
 */
using Core.Mapper.Configuration;
using Core.Mapper.Converters;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class TradingModeMementoMap : ClassMap<TradingModeMemento>
    {
        public TradingModeMementoMap()
        {
            // The persisted key differs from the property name, and changing it would stop
            // previously saved values from being read back.
            Map(
                "VolumeSize",
                t => t.AssetClassTradingMode,
                (t, value) => t.AssetClassTradingMode = value
            ).UseTypeConverter<EnumToIntConverter<AssetClassTradingMode>>();
        }
    }
}
