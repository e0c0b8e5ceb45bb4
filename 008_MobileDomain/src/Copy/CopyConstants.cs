/*
 * Holds one decimal constant, 50 US dollars, named as the minimum equity stop loss.
 */
namespace Mobile.Domain.Copy
{
    public static class CopyConstants
    {
        public const decimal MinEquityStopLossInUsd = 50.0m;
    }
}
