/*
 * Gives the Schiff pitchfork its own memento type, which starts with the base class's default
 * levels, and has the mapper persist its Levels array as a collection.
 */
using Core.Mapper.Configuration;

using Mobile.Domain.Persistence;
using Mobile.Domain.ChartObjects;

namespace Mobile.Domain.Drawings.Pitchfork.Levels
{
    public class PitchforkSchiffLevelCollectionMemento : PitchforkLevelCollectionMemento
    {
    }

    public class PitchforkSchiffLevelCollectionMementoMap : ClassMap<PitchforkSchiffLevelCollectionMemento>
    {
        public PitchforkSchiffLevelCollectionMementoMap()
        {
            // The null-forgiving Levels! relies on the base constructor having filled Levels.
            MapAsCollection(nameof(PitchforkSchiffLevelCollectionMemento.Levels),
                got => got.Levels!,
                (got, value) => got.Levels = value);
        }
    }
}
