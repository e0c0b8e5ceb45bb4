/*
 * Filter for partner transactions: it tests whether a transaction matches and announces changes
 * through Changed.
 */
using Mobile.Domain.Trade;
using Mobile.Domain.Repositories.Collections.Filtering;
namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.Transactions.Filter;

public interface IPartnerTransactionFilter : IRepositoryItemsFilter<ITransaction>
{
    bool MatchesTheFilter(ITransaction transaction);
    event Action? Changed;
}
