using Mobile.Domain.Symbols;

namespace Mobile.Domain.Copy;

/// <summary>
/// Description of a symbol as the account server gives it for copy positions and deals.
/// </summary>
public interface ICIdSymbolInfo
{
    string Name { get; }

    string Description { get; }

    DigitsInfo DigitsInfo { get; }

    string BaseAssetName { get; }

    AssetType BaseAssetType { get; }

    /// <summary>
    /// Volumes of this symbol are shown in lots by default.
    /// </summary>
    bool IsDefaultLots { get; }
}
