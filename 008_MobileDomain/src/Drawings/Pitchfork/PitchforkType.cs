namespace Mobile.Domain.Drawings.Pitchfork;

/// <summary>
/// Pitchfork type
/// </summary>
public enum PitchforkType
{
    /// <summary>
    /// Andrews is 0, so an unset value means an Andrews pitchfork.
    /// </summary>
    Andrews = 0,
    Schiff = 1,
    ModifiedSchiff = 2
}
