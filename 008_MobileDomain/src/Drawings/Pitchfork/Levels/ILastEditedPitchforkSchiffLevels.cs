using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.Pitchfork.Levels
{
    /// <summary>
    /// Levels last edited on a pitchfork of the Schiff variant; new pitchforks of that variant start with them.
    /// </summary>
    public interface ILastEditedPitchforkSchiffLevels : ILastEditedLevels
    {
    }
}
