/*
 * Four sort modes, from Roi (0) to Rank (3). Followers and InvestorsCountDescending equal Copiers
 * (1), and Profitability equals Rank (3).
 */
namespace Mobile.Domain.Copy.StrategyProviders
{
    public enum StrategyProvidersSortingType : int
    {
        Roi,
        Copiers,
        CopyingCapitals,
        Rank,
        RoiDescending = Roi,
        InvestorsCountDescending = Copiers,
        Followers = Copiers,
        TotalInvestorFundsDescending = CopyingCapitals,
        FundsInManagement = CopyingCapitals,
        RankDescending = Rank,
        Profitability = Rank,
    }
}
