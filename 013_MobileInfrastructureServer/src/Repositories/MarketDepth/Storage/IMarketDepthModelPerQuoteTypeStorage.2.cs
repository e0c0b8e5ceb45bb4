/*
 * Keeps market depth models per symbol, applies depth events to them, and clears either one
 * symbol's model by id or all models.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

public interface IMarketDepthModelPerQuoteTypeStorage
{
	void ClearModelForSymbol(long symbolId);

	IMarketDepthModel GetModelForSymbol(ISymbol symbol);
	void UpdateMarketDepth(ISymbol symbolModel, DepthEvent depthEvent);

	void Clear();
}
