/*
 * Joins position protection and stop-loss protection into one contract and adds no members of its
 * own.
 */
namespace Mobile.Domain.Protection.StopLoss
{
    public interface IStopLossPositionProtection : IPositionProtection, IStopLossProtection
    {
    }
}
