/*
 * Registers both level arrays of the fan memento as mapped collections, each keyed by its property
 * name through nameof so that key and property stay in step on a rename.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciFan.Levels;

public class FibonacciFanLevelCollectionMementoMap : ClassMap<FibonacciFanLevelCollectionMemento>
{
    public FibonacciFanLevelCollectionMementoMap()
    {
        MapAsCollection(
            nameof(FibonacciFanLevelCollectionMemento.PriceLevels),
            m => m.PriceLevels,
            (m, value) => m.PriceLevels = value);

        MapAsCollection(
            nameof(FibonacciFanLevelCollectionMemento.TimeLevels),
            m => m.TimeLevels,
            (m, value) => m.TimeLevels = value);
    }
}
