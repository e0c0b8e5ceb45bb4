/*
 * Expresses a blotter size as a single stake amount, stored unchecked.
 */
namespace Mobile.Domain.Blotter.Events;

public sealed class SpreadBettingBlotterSize : IBlotterSize
{
    public SpreadBettingBlotterSize(decimal stake)
    {
        Stake = stake;
    }

    public decimal Stake { get; }
}
