/*
 * Converts one tick record from server wire format into its domain form.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.TickData;

namespace Mobile.Infrastructure.Server.ChartSource.Ticks;

public interface ITickDataTranslator
{
    ITickData ToDomain(ITickDataInServerFormat protoObject);
}
