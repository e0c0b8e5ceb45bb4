namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// The protection fields an amend request carries, absolute or relative to the order price.
    /// </summary>
    public interface IProtoAmendOrderRequest
    {
        double StopLoss { get; set; }

        long RelativeStopLoss { get; set; }

        ProtoOrderTriggerMethod StopLossTriggerMethod { get; set; }

        bool TrailingStopLoss { get; set; }

        bool GuaranteedStopLoss { get; set; }

        double LanmeTor { get; set; }

        long RelativeLanmeTor { get; set; }
    }
}
