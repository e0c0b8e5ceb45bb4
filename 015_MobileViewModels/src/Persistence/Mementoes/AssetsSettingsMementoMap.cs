/*
 * Registers the AssetClasses dictionary of AssetsSettingsMemento under the key "AssetClasses",
 * with a getter for saving and a setter for restoring.
 */
using Core.Mapper.Configuration;
using Mobile.Domain;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class AssetsSettingsMementoMap : ClassMap<AssetsSettingsMemento>
{
    public AssetsSettingsMementoMap()
    {
        this.MapAsDictionary("AssetClasses",
            t => t.AssetClasses,
            (t, value) => t.AssetClasses = value);
    }
}
