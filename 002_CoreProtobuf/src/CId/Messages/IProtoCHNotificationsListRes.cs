using System.Collections.Generic;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// The three notification lists of an account: general notifications, margin calls and price
    /// alerts.
    /// </summary>
    public interface IProtoCHNotificationsListRes
    {
        List<ProtoCHNotification> Notification { get; }

        List<ProtoCHMarginCall> MarginCall { get; }

        List<ProtoCHPriceAlert> PriceAlert { get; }
    }
}
