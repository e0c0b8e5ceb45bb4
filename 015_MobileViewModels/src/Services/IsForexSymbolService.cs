/*
 * A symbol counts as forex only when both its base asset and its quote asset have the currency
 * asset type.
 */
using Core.Container;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Services;

[Export(InstanceKind.SingleInstancePerApp, typeof(IIsForexSymbolService))]
public class IsForexSymbolService : IIsForexSymbolService
{
	public bool IsForexSymbol(ISymbol symbol)
	{
		return symbol.BaseAsset.AssetType == AssetType.Currency
			&& symbol.QuoteAsset.AssetType == AssetType.Currency;
	}
}
