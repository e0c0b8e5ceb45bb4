/*
 * Converts quote sides between the protobuf and domain enums; each direction only tests for Ask,
 * so any other value, including an undefined one, maps to Bid or bid.
 */
using Mobile.Domain.Symbols;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Symbols
{
    public static class QuoteTypeExtensions
    {
        public static QuoteType ToDomainQuoteType(this ProtoQuoteType protoQuoteType)
        {
            return protoQuoteType == ProtoQuoteType.ask ? QuoteType.Ask : QuoteType.Bid;
        }
        
        public static ProtoQuoteType ToProtoQuoteType(this QuoteType quoteType)
        {
            return quoteType == QuoteType.Ask ? ProtoQuoteType.ask : ProtoQuoteType.bid;
        }
    }
}
