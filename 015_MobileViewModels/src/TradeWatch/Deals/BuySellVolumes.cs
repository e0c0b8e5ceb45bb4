using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.TradeWatch.Deals;

/// <summary>
/// Represents trading volumes for buy and sell positions with their respective assets.
/// </summary>
public record BuySellVolumes(decimal BuyVolume, decimal SellVolume, IAsset BuyAsset, IAsset SellAsset);
