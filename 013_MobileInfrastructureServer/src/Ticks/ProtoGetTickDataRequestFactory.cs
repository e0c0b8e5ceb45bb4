/*
 * Builds tick data requests for one symbol and one quote side, both fixed at construction.
 */
using System;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Chunks;
using Mobile.Infrastructure.Server.Symbols;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Ticks
{
    public class ProtoGetTickDataRequestFactory : IChunkyListRequestFactory<ProtoGetTickDataReq>
    {
        private readonly QuoteType _quoteType;
        private readonly ISymbol _symbol;

        public ProtoGetTickDataRequestFactory(ISymbol symbol, QuoteType quoteType)
        {
            _symbol = symbol;
            _quoteType = quoteType;
        }

        public ProtoGetTickDataReq GetRequest()
        {
            // Each call creates a fresh request, so a caller can change it without affecting later
            // ones; Ask maps to ask and any other side maps to bid.
            return new ProtoGetTickDataReq
            {
                SymbolId = _symbol.Id,
                Type = _quoteType.ToProtoQuoteType()
            };
        }
    }
}
