using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.Deals;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// One deal that offset another: its volume comes in cents, its time in Unix milliseconds.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IOffsetTranslator))]
public sealed class OffsetTranslator : IOffsetTranslator
{
    public IOffset ToDomain(ProtoDealOffset protoObject)
    {
        return new Offset
        {
            DealId = protoObject.DealId,
            Volume = protoObject.Volume.ToMoneyFromCents(),
            ExecutionPrice = protoObject.ExecutionPrice,
            ExecutionTime = protoObject.ExecutionTimestamp.GetDateTimeFromMilliseconds(),
        };
    }
}
