namespace Mobile.Domain.Drawings.Magnet;

public enum MagnetType
{
    /// <summary>
    /// Disabled is 0, so default(MagnetType) means no magnet.
    /// </summary>
    Disabled = 0,
    Weak = 1,
    Strong = 2,

    /// <summary>
    /// Names the chart settings and drawing code use for the same three values.
    /// </summary>
    None = Disabled,
    NoMagnet = Disabled,
    NotUse = Disabled,
    UseAnchors = Weak,
    UseAnchorsAndHigh = Strong
}
