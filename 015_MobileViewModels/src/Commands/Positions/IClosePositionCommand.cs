using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Commands.Positions
{
    /// <summary>
    /// The command of a position row that closes the position.
    /// </summary>
    public interface IClosePositionCommand : IAsyncMobileCommand
    {
    }
}
