/*
 * Converts a tick from server format to a domain tick, turning its millisecond timestamp into a
 * DateTime and its server quote value into a decimal.
 */
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.TickData;

namespace Mobile.Infrastructure.Server.ChartSource.Ticks;

[Export(InstanceKind.Transient, typeof(ITickDataTranslator))]
public class TickDataTranslator : ITickDataTranslator
{
    public ITickData ToDomain(ITickDataInServerFormat protoObject)
    {
        return new TickData
        {
            DateTime = protoObject.Timestamp.ToDateTimeFromMilliseconds(),
            Tick = protoObject.Tick.ToDecimalFromServerQuote()
        };
    }
}
