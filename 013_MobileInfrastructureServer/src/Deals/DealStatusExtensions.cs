/*
 * Maps deal statuses from the protobuf enum to the domain enum. Six statuses map one to one. Any
 * other value goes through HandleUnknownEnumValue with BookedFailed as the fallback.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Deals;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Server.Deals
{
    public static class DealStatusExtensions
    {
        public static DealStatus ToDealStatus(this ProtoDealStatus dealStatus)
        {
            switch (dealStatus)
            {
                case ProtoDealStatus.Filled:
                    return DealStatus.Filled;
                case ProtoDealStatus.PartiallyFilled:
                    return DealStatus.PartiallyFilled;
                case ProtoDealStatus.Rejected:
                    return DealStatus.Rejected;
                case ProtoDealStatus.BookedFailed:
                    return DealStatus.BookedFailed;
                case ProtoDealStatus.Booked:
                    return DealStatus.Booked;
                case ProtoDealStatus.Cancelled:
                    return DealStatus.Cancelled;
                default:
                    // An unrecognised status falls back to BookedFailed, so an unknown server
                    // value is treated as a failed booking and not as a fill.
                    return dealStatus.HandleUnknownEnumValue<DealStatus>(DealStatus.BookedFailed, nameof(DealStatusExtensions));
            }
        }
    }
}
