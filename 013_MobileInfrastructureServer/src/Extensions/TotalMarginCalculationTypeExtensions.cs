/*
 * Two-way conversion of the total margin calculation type between protobuf and domain, with three
 * values mapped one to one in each direction.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Account;

namespace Mobile.Infrastructure.Server.Extensions;

public static class TotalMarginCalculationTypeExtensions
{
    /// <summary>
    /// NONE is a real value and maps to None. Any other unlisted value throws
    /// ArgumentOutOfRangeException with the value attached.
    /// </summary>
    public static TotalMarginCalculationType ToDomain(this ProtoTotalMarginCalculationType protoTotalMarginCalculationType) => protoTotalMarginCalculationType switch
    {
        ProtoTotalMarginCalculationType.NONE => TotalMarginCalculationType.None,
        ProtoTotalMarginCalculationType.BY_MAX_LOSS => TotalMarginCalculationType.ByMaxLoss,
        ProtoTotalMarginCalculationType.ONLY_FOR_OPPOSITE_DIRECTION => TotalMarginCalculationType.OnlyForOppositeDirection,
        _ => throw new ArgumentOutOfRangeException(nameof(protoTotalMarginCalculationType), protoTotalMarginCalculationType, null),
    };

    public static ProtoTotalMarginCalculationType ToProto(this TotalMarginCalculationType totalMarginCalculationType) => totalMarginCalculationType switch
    {
        TotalMarginCalculationType.None => ProtoTotalMarginCalculationType.NONE,
        TotalMarginCalculationType.ByMaxLoss => ProtoTotalMarginCalculationType.BY_MAX_LOSS,
        TotalMarginCalculationType.OnlyForOppositeDirection => ProtoTotalMarginCalculationType.ONLY_FOR_OPPOSITE_DIRECTION,
        _ => throw new ArgumentOutOfRangeException(nameof(totalMarginCalculationType), totalMarginCalculationType, null),
    };

}
