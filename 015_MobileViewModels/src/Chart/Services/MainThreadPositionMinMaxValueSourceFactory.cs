/*
 * Singleton factory that creates position range value sources for a position id and a scale-to-fit
 * flag, passing each one the injected repository. UIThreadPositionMinMaxProvider resolves it
 * lazily and calls it on the main thread.
 */
using Core.Container;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Services;

[Export(InstanceKind.Singleton, typeof(IMainThreadPositionMinMaxValueSourceFactory))]
public class MainThreadPositionMinMaxValueSourceFactory : IMainThreadPositionMinMaxValueSourceFactory
{
    private readonly IPositionRepository _positionRepository;

    public MainThreadPositionMinMaxValueSourceFactory(IPositionRepository positionRepository)
    {
        _positionRepository = positionRepository;
    }

    public IMainThreadPositionMinMaxValueSource Create(long? positionId, bool scaleToFitPosition)
    {
        return new MainThreadPositionMinMaxValueSource(positionId, scaleToFitPosition, _positionRepository);
    }
}
