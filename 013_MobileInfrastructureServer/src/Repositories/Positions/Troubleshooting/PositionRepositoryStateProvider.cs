/*
 * Produces troubleshooting state for the position repository by reading its IsReady flag on each
 * GetState call into a new PositionRepositoryState snapshot.
 */
using Mobile.Domain.Application;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Troubleshooting
{
    public class PositionRepositoryStateProvider : ITroubleshootingServiceStateProvider
    {
        private readonly IPositionRepository _positionRepository;

        public PositionRepositoryStateProvider(IPositionRepository positionRepository)
        {
            _positionRepository = positionRepository;
        }

        public IServiceState GetState()
        {
            return new PositionRepositoryState(_positionRepository.IsReady);
        }
    }
}
