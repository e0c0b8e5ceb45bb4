using Mobile.Domain.Traders;

namespace Mobile.Domain.Trade.Calculations;

/// <summary>
/// The two CalculateProfitInPips overloads take the side as a TradeSide or as a bool; changes to
/// one must be made in the other.
/// </summary>
public interface IPipsCalculationService
{
    /// <summary>
    /// Can be a negative value
    /// </summary>
    decimal CalculateProfitInPips(TradeSide tradeSide, decimal basePrice, decimal targetPrice, decimal pipSize);

    /// <summary>
    /// Inverse of CalculatePipsFromPrice. With pipSize 0.0001, 15 pips and a price difference of
    /// 0.0015 describe the same distance.
    /// </summary>
    decimal CalculatePriceFromPips(decimal pips, decimal pipSize);

    decimal CalculatePipsFromPrice(decimal price, decimal pipSize);

    /// <summary>
    /// Always a positive value
    /// </summary>
    decimal CalculateAbsoluteDistanceInPips(decimal basePrice, decimal targetPrice, decimal pipSize);

    /// <summary>
    /// Can be a negative value
    /// </summary>
    decimal CalculateProfitInPips(bool isBuy, decimal basePrice, decimal targetPrice, decimal pipSize);

    /// <summary>
    /// Always a positive value like <see cref="CalculateAbsoluteDistanceInPips"/> but with some extra rules for protection purposes (it returns >= 1.0m)
    /// because there are restrictions for protections like "protection is too close to market"
    /// </summary>
    decimal CalculateDistanceInPipsForProtection(decimal basePrice, decimal targetPrice, decimal pipSize);
}
