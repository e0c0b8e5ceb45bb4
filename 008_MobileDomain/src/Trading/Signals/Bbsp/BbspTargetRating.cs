/*
 * Three ratings numbered 0 to 2; Star, DoubleStar and TripleStar map onto them in order, and High
 * equals Strong.
 */
namespace Mobile.Domain.Trading.Signals.Bbsp
{
    public enum BbspTargetRating
    {
        Low,
        Good,
        Strong,
        Star = Low,
        DoubleStar = Good,
        TripleStar = Strong,
        High = Strong,
    }
}
