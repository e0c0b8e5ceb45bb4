using Core.Protobuf.Server.Common;
using Mobile.Domain.Trading.Protection;

namespace Mobile.Infrastructure.Server.Extensions;

/// <summary>
/// Which price triggers a stop, in both directions.
/// </summary>
public static class OrderTriggerMethodExtensions
{
    /// <summary>
    /// A new trigger method has to be added to both switches, or one of the two directions will
    /// throw for it.
    /// </summary>
    public static ProtoOrderTriggerMethod ToProto(this OrderTriggerMethod triggerMethod) => triggerMethod switch
    {
        OrderTriggerMethod.Trade => ProtoOrderTriggerMethod.TRADE,
        OrderTriggerMethod.Opposite => ProtoOrderTriggerMethod.OPPOSITE,
        OrderTriggerMethod.DoubleTrade => ProtoOrderTriggerMethod.DOUBLE_TRADE,
        OrderTriggerMethod.DoubleOpposite => ProtoOrderTriggerMethod.DOUBLE_OPPOSITE,
        _ => throw new ArgumentOutOfRangeException(nameof(triggerMethod), triggerMethod, null),
    };

    public static OrderTriggerMethod ToDomain(this ProtoOrderTriggerMethod triggerMethod) => triggerMethod switch
    {
        ProtoOrderTriggerMethod.TRADE => OrderTriggerMethod.Trade,
        ProtoOrderTriggerMethod.OPPOSITE => OrderTriggerMethod.Opposite,
        ProtoOrderTriggerMethod.DOUBLE_TRADE => OrderTriggerMethod.DoubleTrade,
        ProtoOrderTriggerMethod.DOUBLE_OPPOSITE => OrderTriggerMethod.DoubleOpposite,
        _ => throw new ArgumentOutOfRangeException(nameof(triggerMethod), triggerMethod, null),
    };
}
