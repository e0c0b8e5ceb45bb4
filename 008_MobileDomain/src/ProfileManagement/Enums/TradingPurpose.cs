/*
 * Seven purposes, from IntradayTrading = 0 to CapitalPreservation = 6, numbered in declaration
 * order.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum TradingPurpose
    {
        IntradayTrading,
        ShortTermInvestments,
        Speculation,
        HedgingOfExposure,
        InvestmentPortfolioDiversification,
        BuyAndHoldInvestment,
        CapitalPreservation
    }
}
