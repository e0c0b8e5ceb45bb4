/*
 * Maps the retracement memento's Levels array as one collection under the fixed key "Levels".
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Drawings.FibonacciRetracement.Levels;

public class FibonacciLevelCollectionMementoMap : ClassMap<FibonacciLevelCollectionMemento>
{
    public FibonacciLevelCollectionMementoMap()
    {
        MapAsCollection("Levels", m => m.Levels, (m, value) => m.Levels = value);
    }
}
