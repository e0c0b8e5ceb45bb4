/*
 * Registers three container singletons, one for each pitchfork level set: Andrews, Schiff and
 * modified Schiff. Each is exposed under its own interface. None of the classes adds members of
 * its own. Each one only passes a Lazy of its own collection memento type to LastEditedLevelsBase.
 */
using System;

using Core.Container;

using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.Pitchfork.Levels
{
    /// <summary>
    /// Each class is bound to its own memento type and interface, so the three pitchfork kinds keep
    /// separate last-edited level state.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ILastEditedPitchforkAndrewsLevels))]
    public class LastEditedPitchforkAndrewsLevels : LastEditedLevelsBase<PitchforkAndrewsLevelCollectionMemento>, ILastEditedPitchforkAndrewsLevels
    {
        public LastEditedPitchforkAndrewsLevels(Lazy<PitchforkAndrewsLevelCollectionMemento> memento) : base(memento)
        {
        }
    }
    
    [Export(InstanceKind.Singleton, typeof(ILastEditedPitchforkModifiedSchiffLevels))]
    public class LastEditedPitchforkModifiedSchiffLevels : LastEditedLevelsBase<PitchforkModifiedSchiffLevelCollectionMemento>, ILastEditedPitchforkModifiedSchiffLevels
    {
        public LastEditedPitchforkModifiedSchiffLevels(Lazy<PitchforkModifiedSchiffLevelCollectionMemento> memento) : base(memento)
        {
        }
    }
    
    [Export(InstanceKind.Singleton, typeof(ILastEditedPitchforkSchiffLevels))]
    public class LastEditedPitchforkSchiffLevels : LastEditedLevelsBase<PitchforkSchiffLevelCollectionMemento>, ILastEditedPitchforkSchiffLevels
    {
        public LastEditedPitchforkSchiffLevels(Lazy<PitchforkSchiffLevelCollectionMemento> memento) : base(memento)
        {
        }
    }
}
