/*
 * Converts a ProtoCIDTradingCentral protobuf message into domain TradingCentral target data,
 * synchronously and without extra context.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Trading.Signals.TradingCentral;

namespace Mobile.Infrastructure.Server.Trading.Signals.TradingCentral;

public interface ITradingCentralTargetsTranslator
{
    ITradingCentralTargetData ToDomain(ProtoCIDTradingCentral proto);
}
