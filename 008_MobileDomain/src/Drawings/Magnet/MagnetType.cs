namespace Mobile.Domain.Drawings.Magnet;

public enum MagnetType
{
    /// <summary>
    /// Disabled is 0, so default(MagnetType) means no magnet.
    /// </summary>
    Disabled = 0,
    Weak = 1,
    Strong = 2
}
