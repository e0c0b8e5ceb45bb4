/*
 * Maps each of the three pitchfork variants to its drawing type; for example, Schiff gives
 * SchiffPitchfork. Any other value throws ArgumentOutOfRangeException carrying that value.
 */
using Mobile.Domain.Drawings.Pitchfork;

namespace Mobile.Domain.Extensions
{
public static class PitchforkTypeExtensions
{
    public static Drawings.DrawingType ToDrawingType(this PitchforkType pitchforkType)
    {
        switch (pitchforkType)
        {
            case PitchforkType.Andrews:
                return Drawings.DrawingType.AndrewsPitchfork;
            case PitchforkType.Schiff:
                return Drawings.DrawingType.SchiffPitchfork;
            case PitchforkType.ModifiedSchiff:
                return Drawings.DrawingType.ModifiedSchiffPitchfork;
            default:
                throw new ArgumentOutOfRangeException(nameof(pitchforkType), pitchforkType, null);
        }
    }
}
}
