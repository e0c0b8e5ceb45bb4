using System;

namespace Mobile.ViewModels.Commands.Positions
{
    /// <summary>
    /// Execution state shared by the commands of one position, so that only one of them sends a
    /// trade command at a time.
    /// </summary>
    public interface IPositionCommandExecutionContext
    {
        bool IsExecuting { get; }

        event Action IsExecutingChanged;

        /// <summary>
        /// Marks the context as executing. Returns false when another command already executes.
        /// </summary>
        bool TryBeginExecution();

        void EndExecution();
    }
}
