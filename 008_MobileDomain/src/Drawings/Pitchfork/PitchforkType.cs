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
    ModifiedSchiff = 2,

    /// <summary>
    /// A pitchfork drawn without its A-B line; no drawing type creates it yet.
    /// </summary>
    Speed = 3,

    /// <summary>
    /// Names the pitchfork geometry uses: Original is Andrews' pitchfork, Modified the modified Schiff one.
    /// </summary>
    Original = Andrews,
    Modified = ModifiedSchiff
}
