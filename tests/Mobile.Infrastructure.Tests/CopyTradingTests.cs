/*
 * Runs copy-trading services from the container against a proxy account connection. The proxy
 * records each request in _sent and answers it with _answer, which each test sets before it acts.
 * The constructor registers that connection together with ready time and broker-configuration
 * stubs, so services that wait for readiness go ahead at once. Each test checks the one request
 * sent and how the service turns the scaled integers it gets back into decimals. The funds test
 * also checks how a server error code becomes a result.
 */
using System.Reflection;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.FundsManagement;
using Mobile.Domain.Copy.Positions;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.Filter;
using Mobile.Domain.Copy.StrategyProviders.Filter.Options;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Copy;
using Mobile.Infrastructure.Copy.Followers.FundsManagement;
using Mobile.Infrastructure.Repositories.Copy.StrategyProviders;
using Mobile.Infrastructure.Server.Repositories.Positions;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// Copy trading through the program's own services against an account connection that
/// answers each request as the test says: the strategy search (browsing) and adding funds to a follower (copying).
/// </summary>
public class CopyTradingTests
{
    /// <summary>
    /// The container takes its exports from the assembly holding
    /// CopyAvailableRequestsStatusService. The instances registered in the constructor and in the
    /// tests are added on top of those.
    /// </summary>
    private readonly ExportContainer _container = new([typeof(CopyAvailableRequestsStatusService).Assembly]);
    /// <summary>
    /// Holds every request the proxy receives, in order. Tests check it with Assert.Single, so only
    /// one request may have been sent before that check.
    /// </summary>
    private readonly List<object> _sent = new();
    /// <summary>
    /// The constructor's lambda reads this field when each request arrives. Assigning it again
    /// partway through a test, as the funds test does, changes only the answers to later requests.
    /// </summary>
    private Func<object, (object Response, Error Error)> _answer;

    public CopyTradingTests()
    {
        _container.RegisterInstance(AnsweringCommunicator.Create(request =>
        {
            // The request is recorded before the answer is computed, so it is in _sent even when
            // the answer is an error.
            _sent.Add(request);
            return _answer(request);
        }));
        // The time service reports ready and gives the current time, so code that depends on time
        // does not wait.
        _container.RegisterInstance(Stub.Of<ITimeService>(("IsReady", true), ("ServerUtcNow", (DateTime?)DateTime.UtcNow)));
        // Only the deal-hours window and the simplified name get values. IsReady lets consumers
        // read the configuration at once.
        _container.RegisterInstance(Stub.Of<IBrokerConfigurationRepository>(("CurrentBrokerConfiguration",
            new BrokerConfiguration { CopyStrategyProviderLastDealHours = 24, ImmutableSimplifiedName = "broker" }), ("IsReady", true)));
        _container.RegisterInstance(Stub.Of<ICIdLoggedInUserService>());
    }

    [Fact]
    public async Task The_strategy_search_sends_the_filter_and_sorting_and_lists_the_strategies_found()
    {
        // An empty, ready accounts repository, because the search needs no follower accounts.
        _container.RegisterInstance(Stub.Of<ICopyAccountsRepository>(("Accounts", new RepositoryItemsCollection<ICIdTraderAccount>()), ("IsReady", true)));
        var found = new ProtoJMStrategyProviderSearchRes();
        found.StrategyProviderRoi.Add(new ProtoJMStrategyProvider
        {
            StrategyProviderId = 7, StrategyProviderName = "Gold Scalper", UserNickname = "bob", Live = true, DepositCurrency = "USD", PlantId = "live",
            Environment = "live", ProviderAllTimeTWRoi = 11820, PerformanceFee = 3000, Balance = 800000, MoneyDigits = 2,
        });
        // Adds the ROI for the All time frame. The test only checks the all-time value further
        // down.
        found.StrategyProviderRoi[0].PeriodTWRoi.Add(new ProtoJMPeriodTWRoi { TimeFrameRoi = ProtoTimeFrameRoi.All, Roi = 11820 });
        // Every request gets the same search response.
        _answer = _ => (found, null);
        // The asserts below show what these settings become in the request: Live true, ascending
        // ROI sorting, and a performance fee bound of 5000, which is a percentage of 50 times 100.
        var settings = new ImmutableStrategyProvidersFilterSettings(StrategyProviderAccountType.Live, StrategyAge.All, StrategyRoi.All, StrategyRoiPeriod.Monthly,
            StrategyFollowersAmount.All, StrategyFundsInManagement.All, StrategyProvidersSortingType.Roi, "", 10m, 10m, 50m);

        var result = await _container.Resolve<IFilteredStrategyProviderLoader>().LoadFilteredAsync(settings, 0, 20, CancellationToken.None);

        // The search sends exactly one request, and it is a strategy provider search request.
        var request = Assert.IsType<ProtoJMStrategyProviderSearchReq>(Assert.Single(_sent));
        Assert.True(request.Live);
        Assert.Equal(ProtoJMSearchSortingType.StrategyProviderSearchSortByRoiAsc, request.SearchSortingType);
        Assert.Equal(5000, request.PerformanceFee.To);
        Assert.True(result.IsSuccess);
        var strategy = Assert.Single(result.Value);
        // The service scales the integers it receives into decimals: ROI 11820 becomes 118.2
        // (divided by 100), fee 3000 becomes 30 percent, and balance 800000 with MoneyDigits 2
        // becomes 8000.
        Assert.Equal(("Gold Scalper", "bob", 118.2m, 30m, 8000m), (strategy.Name, strategy.Details.UserNickname, strategy.Details.ProviderAllTimeTwroi,
            strategy.Details.PerformanceFeePercent, strategy.Details.Balance));
    }

    [Fact]
    public async Task Adding_funds_to_a_follower_sends_the_amount_in_its_account_digits_and_tells_when_the_money_is_not_enough()
    {
        // The follower has Id 42 and account login 3001022. The account stub shares its login,
        // plant and environment, and its DepositCurrencyDigits of 2 sets the scale of the amount
        // sent.
        var follower = Stub.Of<IFollower>(("Id", 42L), ("TraderLogin", 3001022L), ("PlantId", "live"), ("Environment", "live"));
        var account = Stub.Of<ICIdTraderAccount>(("TraderLogin", 3001022L), ("PlantId", "live"), ("Environment", "live"), ("DepositCurrencyDigits", 2));
        var accounts = Stub.Of<ICopyAccountsRepository>(("Accounts", new RepositoryItemsCollection<ICIdTraderAccount>([account])), ("IsReady", true));
        // The service is built by hand from the container's proxy connection and a factory that
        // gives each follower a FollowerAccountProvider over the accounts stub.
        var funds = new FollowerFundsManagementRequestService(_container.Resolve<ICIdCommunicator>(), f => new FollowerAccountProvider(f, accounts));

        _answer = _ => (new ProtoJMDepositInvestmentRes(), null);
        Assert.Equal(DepositInvestmentResult.Success, await funds.SendAddFundsRequestAsync(follower, 100.5m, PublicCancellationToken.None));
        var deposit = Assert.IsType<ProtoJMDepositInvestmentReq>(Assert.Single(_sent));
        // 100.5 at 2 digits is sent as 10050 (100.5 × 10²), and the follower's Id 42 goes in
        // StrategyFollowerId.
        Assert.Equal((42L, 10050L), (deposit.StrategyFollowerId, deposit.Amount));

        // The next request is answered with error code JM_NOT_ENOUGH_MONEY, which gives
        // NotEnoughMoney. _sent now holds two requests, so it is not checked again with Single.
        _answer = _ => (null, new Error("JM_NOT_ENOUGH_MONEY", "Not enough money"));
        Assert.Equal(DepositInvestmentResult.NotEnoughMoney, await funds.SendAddFundsRequestAsync(follower, 1000m, PublicCancellationToken.None));
    }

    [Fact]
    public void A_followers_positions_are_asked_for_by_its_account_login_and_plant_and_listed()
    {
        var list = new ProtoCHCtidTraderAccountPositionListRes();
        list.Position.Add(new ProtoCHPosition
        {
            PositionId = 5, TradeSide = ProtoCMTradeSide.Sell, Volume = 100000, EntryPrice = 1.27, Profit = 39, MoneyDigits = 2,
            Symbol = new ProtoCHSymbolInfo { SymbolName = "GBPUSD", Digits = 5, PipPosition = 4 },
        });
        _answer = _ => (list, null);
        _container.RegisterInstance<IProtoCHPositionTranslator>(new ProtoCHPositionTranslator());

        // Creating the loader already sends the position-list request, which is checked before
        // anything else is called on the loader. The using disposes the loader at the end of the
        // test.
        using var loader = _container.Resolve<ICopyFollowerPositionLoaderFactory>().Create(3001022, "live");

        var request = Assert.IsType<ProtoCHCtidTraderAccountPositionListReq>(Assert.Single(_sent));
        Assert.Equal((3001022L, "live"), (request.TraderLogin, request.PlantId));
        Assert.True(loader.IsReady);
        var position = Assert.Single(loader.Items);
        // Volume 100000 becomes 1000 (divided by 100), and Profit 39 with MoneyDigits 2 becomes a
        // gross profit of 0.39.
        Assert.Equal<(string, decimal, decimal?)>(("GBPUSD", 1000m, 0.39m), (position.SymbolInfo.Name, position.Volume, position.GrossProfit));
    }

    /// <summary>
    /// The account connection: ready, and each request sent as a task answered at once with the test's response or error.
    /// </summary>
    public class AnsweringCommunicator : DispatchProxy
    {
        /// <summary>
        /// DispatchProxy builds the proxy through a parameterless constructor. For that reason the
        /// answer cannot be passed in at construction and is set by Create straight afterwards.
        /// </summary>
        private Func<object, (object Response, Error Error)> _answer;

        public static ICIdCommunicator Create(Func<object, (object Response, Error Error)> answer)
        {
            // Create returns the interface type, so the double cast is needed to reach the proxy
            // object and store the answer on it.
            var communicator = Create<ICIdCommunicator, AnsweringCommunicator>();
            ((AnsweringCommunicator)(object)communicator)._answer = answer;
            return communicator;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            // IsReady always returns true, so callers waiting for the connection go ahead.
            if (targetMethod.Name == "get_IsReady") return true;
            // Any member outside the SendRequestAsTask family gets a default: null for void and
            // reference types, and a zero-initialised value for value types.
            if (!targetMethod.Name.StartsWith("SendRequestAsTask"))
            {
                var type = targetMethod.ReturnType;
                return type == typeof(void) || !type.IsValueType ? null : Activator.CreateInstance(type);
            }
            // args[0] is the request message, and the test's function decides the response or
            // error.
            var (response, error) = _answer(args[0]);
            // The call's first generic argument is the response type, and RequestResult<T> is
            // closed over it.
            var resultType = typeof(RequestResult<>).MakeGenericType(targetMethod.GetGenericArguments()[0]);
            // The constructor arguments are the success flag (true only when there is no error),
            // the response and the error.
            var result = Activator.CreateInstance(resultType, error == null, response, error);
            // Task.FromResult, made generic over the result type, returns an already completed
            // task, so every request is answered at once.
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(resultType).Invoke(null, [result]);
        }
    }
}
