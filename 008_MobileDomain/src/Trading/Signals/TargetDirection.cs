/*
 * Long is 0, Short 1 and Neutral 2. Bullish and LorentzianUp equal Long, Bearish and
 * LorentzianDown equal Short, and Neutral has no alias.
 */
namespace Mobile.Domain.Trading.Signals
{
    public enum TargetDirection
    {
        Long = 0,
        Short = 1,
        Neutral = 2,
        Bullish = Long,
        Bearish = Short,
        LorentzianUp = Long,
        LorentzianDown = Short,
    }
}
