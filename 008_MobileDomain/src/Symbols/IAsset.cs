/*
 * Read-only asset description: id, names, calendar alias, a combined alias-or-name property, asset
 * type, deposit flags, a major flag, and an info object holding the display name and digits.
 */
namespace Mobile.Domain.Symbols
{
    public interface IAsset
    {
        long AssetId { get; }
        string Name { get; }
        string CalendarAlias { get; }
        string CalendarAliasOrName { get; }
        string Description { get; }
        AssetType AssetType { get; }

        bool IsDepositAsset { get; }

        bool IsDepositable { get; }

        string DisplayName { get; }

        bool IsMajor { get; }

        IAssetInfo Info { get; }
    }
}
