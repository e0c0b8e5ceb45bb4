using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.Pitchfork.Levels
{
    /// <summary>
    /// Levels last edited on a pitchfork of the ModifiedSchiff variant; new pitchforks of that variant start with them.
    /// </summary>
    public interface ILastEditedPitchforkModifiedSchiffLevels : ILastEditedLevels
    {
    }
}
