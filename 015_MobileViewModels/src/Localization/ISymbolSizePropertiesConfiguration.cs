/*
 * Read-only titles for the minimum and maximum trade quantity, volume and size, plus visibility
 * flags and a switch for using stakes.
 */
namespace Mobile;

public interface ISymbolSizePropertiesConfiguration
{
    string MinimumTradeQuantityTitle { get; }
    string MaximumTradeQuantityTitle { get; }
    string MinimumTradeVolumeTitle { get; }
    string MaximumTradeVolumeTitle { get; }
    string MinimumTradeSizeTitle { get; }
    string MaximumTradeSizeTitle { get; }
    bool IsCommissionVisible { get; }
    bool IsMaximumSizeVisible { get; }
    bool IsLotSizeVisible { get; }
    bool UseStakes { get; }
}
