/*
 * Splits the single protobuf blotter item type into two domain enums, one for kinds of position
 * modification and one for kinds of position closing. Each method accepts only its own subset.
 */
using Core.Protobuf.Blotter;
using Mobile.Domain.Blotter.Events.Trade;

namespace Mobile.Domain.Extensions
{
    public static class ProtoBlotterItemTypeExtensions
    {
        public static PositionModifiedType ToPositionModifiedType(this ProtoBlotterItemType protoBlotterItemType)
        {
            // Only the four modification kinds are mapped. A closing kind such as ClosedByUser
            // passed here falls to the default branch and throws ArgumentException containing the
            // value's name.
            switch (protoBlotterItemType)
            {
                case ProtoBlotterItemType.VolumeIncreased:
                    return PositionModifiedType.VolumeIncreased;
                case ProtoBlotterItemType.VolumeDecreased:
                    return PositionModifiedType.VolumeDecreased;
                case ProtoBlotterItemType.Reversed:
                    return PositionModifiedType.Reversed;
                case ProtoBlotterItemType.ByStopOut:
                    return PositionModifiedType.ByStopOut;
                default:
                    throw new ArgumentException(nameof(protoBlotterItemType),
                        protoBlotterItemType.ToString());
            }
        }

        public static PositionClosedType ToPositionClosedType(this ProtoBlotterItemType protoBlotterItemType)
        {
            // Only the three closing kinds are mapped. A modification kind such as VolumeIncreased
            // passed here throws ArgumentException.
            switch (protoBlotterItemType)
            {
                case ProtoBlotterItemType.ClosedByUser:
                    return PositionClosedType.ClosedByUser;
                case ProtoBlotterItemType.ClosedByStopOut:
                    return PositionClosedType.ClosedByStopOut;
                case ProtoBlotterItemType.ClosedByProtection:
                    return PositionClosedType.ClosedByProtection;
                default:
                    throw new ArgumentException(nameof(protoBlotterItemType),
                        protoBlotterItemType.ToString());
            }
        }
    }
}
