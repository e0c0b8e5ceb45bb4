/*
 * Binds a main-thread position range source to the position repository. The constructor stores the
 * position id, the scale-to-fit flag and the repository, then subscribes to five notifications.
 * Dispose removes each of them before disposing the base.
 */
using Core.Tools.Threading;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Chart.Services;

/// <summary>
/// Construction and lifetime: the range is recalculated after the position list arrives, a
/// position opens, closes or changes, and when the repository's ready state changes.
/// </summary>
public partial class MainThreadPositionMinMaxValueSource : ISimpleEventListener<PositionUpdatedArgs>
{
    public MainThreadPositionMinMaxValueSource(long? positionId, bool scaleToFitPosition, IPositionRepository positionRepository)
        : base(ThreadKind.Main)
    {
        _positionId = positionId;
        _scaleToFitPosition = scaleToFitPosition;
        _positionRepository = positionRepository;

        _positionRepository.IsReadyChanged += Invalidate;
        _positionRepository.PositionsListReceived += Invalidate;
        _positionRepository.PositionOpened += OnPositionOpened;
        _positionRepository.PositionClosed += OnPositionClosed;
        // Position updates arrive through a listener object rather than an event, so this class
        // implements ISimpleEventListener and registers itself. RemoveListener in Dispose is what
        // lets the repository drop it.
        _positionRepository.PositionUpdatedEvent.AddListener(this);
    }

    /// <summary>
    /// This is an explicit implementation, so OnEvent stays off the class's public surface. The
    /// update arguments are not inspected; any update simply invalidates.
    /// </summary>
    void ISimpleEventListener<PositionUpdatedArgs>.OnEvent(PositionUpdatedArgs value)
    {
        Invalidate();
    }

    /// <summary>
    /// The opened and closed handlers exist only to match those events' signatures. Like the
    /// others, they discard their argument and call Invalidate.
    /// </summary>
    private void OnPositionOpened(IPosition position)
    {
        Invalidate();
    }

    private void OnPositionClosed(PositionClosedArgs args)
    {
        Invalidate();
    }

    public override void Dispose()
    {
        _positionRepository.IsReadyChanged -= Invalidate;
        _positionRepository.PositionsListReceived -= Invalidate;
        _positionRepository.PositionOpened -= OnPositionOpened;
        _positionRepository.PositionClosed -= OnPositionClosed;
        _positionRepository.PositionUpdatedEvent.RemoveListener(this);
        base.Dispose();
    }
}
