/*
 * Immutable snapshot of the position repository's readiness, reported under the fixed name
 * PositionRepository.
 */
using Mobile.Domain.Application;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Troubleshooting
{
    public class PositionRepositoryState : IServiceState
    {
        public string Name { get; } = "PositionRepository";

        public bool IsReady { get; }

        public PositionRepositoryState(bool isReady)
        {
            IsReady = isReady;
        }
    }
}
