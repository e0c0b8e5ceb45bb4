/*
 * Converts a protobuf trader rank message into the domain ITraderRank type.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Partner;

namespace Mobile.Infrastructure.Server.Translation;

public interface ITraderRankTranslator
{
    ITraderRank ToDomain(ProtoTraderRank traderRank);
}
