/*
 * Decides which followers show in an investment-selection list: a follower passes only if its
 * strategy provider's id equals the context's selected strategy id, and the first copy account the
 * parent-account check links to it has the same broker name as the selector item's account.
 * Registered as transient, so each resolve gets a separate filter.
 */
using System;
using System.Linq;
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment
{
  [Export(InstanceKind.Transient, new Type[] { typeof(ISelectInvestmentFollowersFilter) })]
  public class SelectInvestmentFollowersFilter: ISelectInvestmentFollowersFilter, IRepositoryItemsFilter<IFollower>
  {
    #region Construction
    public SelectInvestmentFollowersFilter(BrokerAccountSelectorItem brokerAccountSelectorItem,
      ISelectInvestmentContext selectInvestmentContext, ICopyAccountsRepository copyAccountsRepository, IParentAccountCheckingService parentAccountCheckingService)
    {
      _brokerAccountSelectorItem = brokerAccountSelectorItem;
      _selectInvestmentContext = selectInvestmentContext;
      _copyAccountsRepository = copyAccountsRepository;
      _parentAccountCheckingService = parentAccountCheckingService;
    }
    #endregion

    #region Instance Members
    public bool MatchesTheFilter(IFollower follower)
    {
      // The provider is cast directly, so a provider that lacks IDomainObjectWithId throws here
      // instead of failing the filter.
      if (((IDomainObjectWithId)follower.StrategyProvider).Id != _selectInvestmentContext.SelectedStrategyId)
        return false;

      // Only the first linked account counts; any later account with a matching broker is ignored.
      var traderAccount = _copyAccountsRepository.Accounts.FirstOrDefault(a => _parentAccountCheckingService.CheckIfAccountIsParentForFollower(a, follower));

      // A follower with no linked copy account is excluded.
      if (traderAccount == null)
        return false;

      return traderAccount.BrokerName == _brokerAccountSelectorItem.Account.BrokerName;

    }

    public event Action Changed;
    #endregion

    private readonly BrokerAccountSelectorItem _brokerAccountSelectorItem;
    private readonly ICopyAccountsRepository _copyAccountsRepository;
    private readonly IParentAccountCheckingService _parentAccountCheckingService;
    private readonly ISelectInvestmentContext _selectInvestmentContext;
  }
}
