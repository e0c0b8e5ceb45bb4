namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.Transactions.Filter;

public interface IPartnerTransactionFilter
{
    bool MatchesTheFilter(ITransaction transaction);
    event Action? Changed;
}
