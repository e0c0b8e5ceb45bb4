/*
 * Keeps only transactions whose balance-change type counts as a partner type, exported as a
 * factory-method instance of the partner transaction filter.
 */
using Mobile.ViewModels.Extensions;
namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.Transactions.Filter;

using Core.Container;
using Domain.Repositories.Collections.Filtering;
using Domain.Trade;
using Extensions;

/// <summary>
/// Partner transaction filter implementation.
/// </summary>
[Export(InstanceKind.FactoryMethod, typeof(IPartnerTransactionFilter))]
public class PartnerTransactionFilter : IPartnerTransactionFilter, IRepositoryItemsFilter<ITransaction>
{
    /// <summary>
    /// The decision rests entirely on the IsPartnerChangeBalanceType extension applied to the
    /// transaction's ChangeBalanceType.
    /// </summary>
    public bool MatchesTheFilter(ITransaction transaction) => transaction.ChangeBalanceType.IsPartnerChangeBalanceType();

    public event Action? Changed;
}
