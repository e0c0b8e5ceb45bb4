/*
 * Decides which broker accounts to show while choosing an investment: a broker passes only if at
 * least one follower in the repository matches a followers filter built for that broker. The
 * filter is built through the injected factory from the broker and the shared select-investment
 * context, so that context affects every broker's result.
 */
using System;
using System.Linq;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Repositories.Collections.Filtering;
using Core.Container;
using StrongInject;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment
{
  /// <summary>
  /// The Export attribute lists only ISelectInvestmentBrokersFilter, although the class also
  /// implements IRepositoryItemsFilter.
  /// </summary>
  [Export(InstanceKind.Single, new[] { typeof(ISelectInvestmentBrokersFilter) })]
  public class SelectInvestmentBrokersFilter : ISelectInvestmentBrokersFilter,
                                               IRepositoryItemsFilter<BrokerAccountSelectorItem>
  {
    public SelectInvestmentBrokersFilter(ISelectInvestmentContext selectInvestmentContext,
                                         IFollowerRepository     followerRepository,
                                         Func<BrokerAccountSelectorItem,
                                                ISelectInvestmentContext,
                                              ISelectInvestmentFollowersFilter> selectInvestmentFollowersFilterFactory)
    {
      _selectInvestmentContext         = selectInvestmentContext;
      _followerRepository              = followerRepository;
      _selectInvestmentFollowersFilterFactory = selectInvestmentFollowersFilterFactory;
    }

    private readonly IFollowerRepository _followerRepository;
    private readonly ISelectInvestmentContext _selectInvestmentContext;

    // The factory is called again on every MatchesTheFilter call, so no followers filter is cached
    // between brokers.
    private readonly Func<BrokerAccountSelectorItem,
                            ISelectInvestmentContext,
                          ISelectInvestmentFollowersFilter> _selectInvestmentFollowersFilterFactory;
    #region Implementation of IRepositoryItemsFilter<in BrokerAccountSelectorItem>

    // Any stops at the first matching follower and returns false when the repository has no
    // followers. For example, with three followers where only the second matches, the result is
    // true after two checks.
    public bool MatchesTheFilter(BrokerAccountSelectorItem broker)
    {
      var filter = _selectInvestmentFollowersFilterFactory(broker, _selectInvestmentContext);
      return _followerRepository
        .Followers
        .Any(f => filter.MatchesTheFilter(f));
    }

    public event Action Changed;

    #endregion
  }
}
