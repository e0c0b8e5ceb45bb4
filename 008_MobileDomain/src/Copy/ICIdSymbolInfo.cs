using Mobile.Domain.Symbols;

namespace Mobile.Domain.Copy
{
    /// <summary>
    /// All members are get-only; symbol info cannot be changed through this interface.
    /// </summary>
    public interface ICIdSymbolInfo
    {
        string Name { get; }
        string Description { get; }
        DigitsInfo DigitsInfo { get; }
        string BaseAssetName { get; }
        AssetType BaseAssetType { get; }
        bool IsDefaultLots { get; }
    }
}
