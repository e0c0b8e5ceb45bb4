/*
 * An asynchronous mobile command for doubling a position; it adds no members.
 */
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Commands.Positions.DoublePosition
{
    public interface IDoublePositionCommand : IAsyncMobileCommand
    {
    }
}
