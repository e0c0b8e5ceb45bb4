/*
 * Gif is 0, Png and its alias Image are 1, and Pdf is 2.
 */
namespace Mobile.Domain.Trading.Signals.Bbsp
{
    public enum BbspTargetImageFormat
    {
        Gif,
        Png,
        Image = Png,
        Pdf = 2,
    }
}
