/*
 * Gives the Andrews pitchfork its own memento type, which starts with the base class's default
 * levels, and has the mapper persist its Levels array as a collection.
 */
using Core.Mapper.Configuration;

using Mobile.Domain.Persistence;
using Mobile.Domain.ChartObjects;

namespace Mobile.Domain.Drawings.Pitchfork.Levels
{
    public class PitchforkAndrewsLevelCollectionMemento : PitchforkLevelCollectionMemento
    {
    }

    public class PitchforkAndrewsLevelCollectionMementoMap : ClassMap<PitchforkAndrewsLevelCollectionMemento>
    {
        public PitchforkAndrewsLevelCollectionMementoMap()
        {
            // The null-forgiving Levels! relies on the base constructor having filled Levels.
            MapAsCollection(nameof(PitchforkAndrewsLevelCollectionMemento.Levels),
                got => got.Levels!,
                (got, value) => got.Levels = value);
        }
    }
}
