/*
 * Converts a ProtoCIDBbsp protobuf message into domain Bbsp target data.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Trading.Signals.Bbsp;

namespace Mobile.Infrastructure.Server.Trading.Signals.Bbsp;

public interface IBbspTargetsTranslator
{
    IBbspTargetData ToDomain(ProtoCIDBbsp proto);
}
