/*
 * Marker contract, with no members of its own, for the async command that reverses a position.
 */
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Commands.Positions.ReversePosition
{
    public interface IReversePositionCommand : IAsyncMobileCommand
    {
    }
}
