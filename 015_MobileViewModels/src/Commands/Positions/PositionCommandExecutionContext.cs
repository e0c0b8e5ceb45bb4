/*
 * Holds one busy flag behind a lock so that commands sharing this object run one at a time. The
 * flag changes under the lock, but IsExecutingChanged is raised after the lock is left, and only
 * when the flag really changed.
 */
using System;

namespace Mobile.ViewModels.Commands.Positions
{
    public class PositionCommandExecutionContext : IPositionCommandExecutionContext
    {
        private readonly object _sync = new object();
        private bool _isExecuting;

        public bool IsExecuting
        {
            get
            {
                lock (_sync)
                    return _isExecuting;
            }
        }

        public event Action IsExecutingChanged;

        public bool TryBeginExecution()
        {
            lock (_sync)
            {
                if (_isExecuting)
                    return false;
                _isExecuting = true;
            }

            // Handlers run outside the lock, so reading IsExecuting from them cannot block. A
            // second EndExecution returns early and raises nothing.
            IsExecutingChanged?.Invoke();
            return true;
        }

        public void EndExecution()
        {
            lock (_sync)
            {
                if (!_isExecuting)
                    return;
                _isExecuting = false;
            }

            IsExecutingChanged?.Invoke();
        }
    }
}
