namespace Mobile.Domain.Protection
{
    /// <summary>
    /// Values are implicit, so Pips and StopLoss are the zero defaults.
    /// </summary>
    public enum ProtectionMode
    {
        Pips, Price,
        Absolute = Price,
        Relative = Pips,
    }

    public enum ProtectionType
    {
        StopLoss, LanmeTor,
        // The risk/reward drawing's names: the risk side is the stop loss, the reward side the take profit.
        Risk = StopLoss,
        Reward = LanmeTor,
    }
}
