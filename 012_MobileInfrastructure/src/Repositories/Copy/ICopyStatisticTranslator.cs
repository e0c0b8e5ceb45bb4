/*
 * Maps one ProtoJMTraderStatistics server message into one ISymbolDayStatistic domain value.
 */
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Infrastructure.Server.Statistic;

namespace Mobile.Infrastructure.Repositories.Copy
{
    public interface ICopyStatisticTranslator
    {
        ISymbolDayStatistic Translate(ProtoJMTraderStatistics protoJMTraderStatistics);
    }
}
