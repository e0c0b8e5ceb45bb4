using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Symbols;

/// <summary>
///     Представляет переводчик, осуществляющий трансляцию <see cref="ProtoSymbol" />,<see cref="ProtoArchivedSymbol" /> в
///     <see cref="SymbolModel" />
/// </summary>
public interface ISymbolTranslator
{
	/// <summary>
	///     Осуществляет трансляцию <see cref="ProtoSymbol" /> в <see cref="SymbolModel" />
	/// </summary>
	/// <param name="protoSymbol">
	///     <see cref="ProtoSymbol" />, который требуется транслировать
	/// </param>
	/// <param name="assetClass">
	///     <see cref="IAssetClass" />, со временем может быть удален.
	/// </param>
	/// <param name="symbolCategory">
	///     <see cref="ISymbolCategory" /> со временем может быть удален.
	/// </param>
	/// <param name="baseAsset">Базовый актив.</param>
	/// <param name="quoteAsset">Котируемый актив.</param>
	/// <returns>
	///     <see cref="ISymbol" /> соответствующий переданному <see cref="ProtoSymbol" />
	/// </returns>
	ISymbol Translate(
		ProtoSymbol protoSymbol,
		IAssetClass? assetClass,
		ISymbolCategory? symbolCategory,
		IAsset? baseAsset,
		IAsset? quoteAsset);

	/// <summary>
	///     Осуществляет трансляцию <see cref="ProtoArchivedSymbol" /> в <see cref="SymbolModel" />
	/// </summary>
	/// <param name="protoSymbolOrArchivedSymbol">
	///     <see cref="ProtoArchivedSymbol" />, который требуется транслировать
	/// </param>
	/// <returns>
	///     <see cref="ISymbol" /> соответствующий переданному
	///     <see cref="ProtoSymbol" />
	/// </returns>
	ISymbol TranslateArchivedSymbol(ProtoArchivedSymbol protoSymbolOrArchivedSymbol);
}
