/*
 * Wraps the current position and relays its Updated and Recalculated events as PositionUpdated and
 * PositionRecalculated. When the held position is replaced, the subscription moves to the new one,
 * so listeners never resubscribe themselves.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Context;

public class PositionContext : Context<IPosition>, IPositionContext
{
    public PositionContext(IPosition value)
        : base(value) => 
        SubscribeToPosition();

    public event Action PositionUpdated;
    public event Action PositionRecalculated;

    protected override void OnValueChanged(IPosition oldValue, IPosition newValue)
    {
        base.OnValueChanged(oldValue, newValue);
        // The old position is detached before the new one is attached, so a replaced position no
        // longer drives this context's events.
        UnsubscribeFromPosition(oldValue);
        SubscribeToPosition();
    }

    private void SubscribeToPosition()
    {
        Value.Updated += OnPositionUpdated;
        Value.Recalculated += OnRecalculated;
        // Raising right after subscribing lets listeners refresh for a newly assigned position;
        // during construction no outside handler can be attached yet.
        PositionUpdated.Raise();
    }

    private void OnRecalculated(IPosition position) => 
        PositionRecalculated.Raise();

    private void OnPositionUpdated(IPosition position) => 
        PositionUpdated.Raise();

    private void UnsubscribeFromPosition(IPosition position)
    {
        position.Updated -= OnPositionUpdated;
        position.Recalculated -= OnRecalculated;
    }

    public void Dispose() =>
        UnsubscribeFromPosition(Value);
}
