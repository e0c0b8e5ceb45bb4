/*
 * Immutable record carrying a symbol's name, description, digit settings and base asset data.
 */
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Copy;

public record CIdSymbolInfo(
    string Name,
    string Description,
    DigitsInfo DigitsInfo,
    string BaseAssetName,
    AssetType BaseAssetType,
    bool IsDefaultLots) : ICIdSymbolInfo;
