/*
 * Holds an available-funds amount plus optional unrealized management and performance fees; the
 * fees stay null when the constructor omits them, and no value can change after construction.
 */
namespace Mobile.Domain.Copy.Followers;

public class AvailableFundsInfo
{
    public AvailableFundsInfo(decimal availableFunds,
        decimal? unrealizedManagementFee = null,
        decimal? unrealizedPerformanceFee = null)
    {
        AvailableFunds = availableFunds;
        UnrealizedManagementFee = unrealizedManagementFee;
        UnrealizedPerformanceFee = unrealizedPerformanceFee;
    }

    public decimal AvailableFunds { get; }

    public decimal? UnrealizedManagementFee { get; }

    public decimal? UnrealizedPerformanceFee { get; }
}
