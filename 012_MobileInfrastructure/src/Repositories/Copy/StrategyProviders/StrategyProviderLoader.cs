/*
 * Abstract base for loading strategy providers from the server through the CId communicator. It
 * returns TryResult values that separate failure from a successful result. The three list loads
 * (filtered search, favorites and sponsor search) share one helper: it waits for the communicator
 * and the time service, builds the request only then, sends it and translates each returned
 * provider. The single-provider lookup has its own path. Every request runs on a token linked from
 * the caller's token and an instance token, and Dispose cancels the instance source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.Filter.Options;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.Time;
using Mobile.Domain.TryResult;
using Mobile.Infrastructure.Copy.StrategyProviders;
using Mobile.Infrastructure.Extensions;
using Mobile.Infrastructure.Translators;
using Core.BrokerConfiguration;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Time;

using IStrategyProviderFilteredSettings = Mobile.Domain.Copy.StrategyProviders.Filter.IStrategyProvidersFilterSettings;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders
{
    public abstract class StrategyProviderLoader : ReadyStatusProviderBase, IStrategyProviderLoader
    {
        /// <summary>
        /// Error code that LoadAsync treats as a provider that does not exist, rather than as a
        /// failure.
        /// </summary>
        private const string StrategyProviderNotFoundErrorCode = "CH_STRATEGY_PROVIDER_NOT_FOUND";
        private const int MinRoiValue = -8999;

        // filtered with balance more that this value
        public const int MinimumStrategyProviderBalance = 10;

        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
        private readonly ICopyAccountsRepository _copyAccountsRepository;
        /// <summary>
        /// Owned by this instance; Dispose cancels it, and each request links its token with the
        /// caller's.
        /// </summary>
        private readonly CancellationTokenSource _stopAllRequestsCancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Captured once in the constructor, so linking later reads the stored token instead of
        /// touching the source.
        /// </summary>
        private readonly CancellationToken _instanceCancellationToken;
        private readonly IStrategyProvidersSearchTypeToProtoTypeConverter _strategyProvidersSearchTypeToProtoTypeConverter;
        private readonly ITimeService _timeService;
        private readonly IStrategyProviderTranslator _translator;

        protected StrategyProviderLoader(
            ICIdCommunicator cIdCommunicator,
            IStrategyProviderTranslator strategyProviderTranslator,
            ITimeService timeService,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            IStrategyProvidersSearchTypeToProtoTypeConverter strategyProvidersSearchTypeToProtoTypeConverter,
            ICIdLoggedInUserService cIdLoggedInUserService,
            ICopyAccountsRepository copyAccountsRepository)
            : base(ThreadKind.Unknown)
        {
            _cIdCommunicator = cIdCommunicator;
            _translator = strategyProviderTranslator;
            _timeService = timeService;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _strategyProvidersSearchTypeToProtoTypeConverter = strategyProvidersSearchTypeToProtoTypeConverter;
            _cIdLoggedInUserService = cIdLoggedInUserService;
            _copyAccountsRepository = copyAccountsRepository;
            _instanceCancellationToken = _stopAllRequestsCancellationTokenSource.Token;
        }

        public Task<TryResult<IReadOnlyCollection<IStrategyProvider>>> LoadFilteredAsync(IStrategyProviderFilteredSettings filterSettings, int skip,
            int limit, CancellationToken cancellationToken)
        {
            // Request creation is deferred through a lambda so it runs only after readiness, when
            // server time is available for the timestamp filters.
            return LoadAsyncInternal<ProtoJMStrategyProviderSearchRes>(() => CreateStrategyProviderSearchRequest(filterSettings, skip, limit),
                response => response.StrategyProviderRoi, cancellationToken);
        }

        public Task<TryResult<IReadOnlyCollection<IStrategyProvider>>> LoadFavoritesAsync(CancellationToken cancellationToken)
        {
            return LoadAsyncInternal<ProtoJMFavoriteStrategyProviderListRes>(() => new ProtoJMFavoriteStrategyProviderListReq(), response => response.StrategyProvider, cancellationToken);
        }

        public async Task<TryResult<IStrategyProvider>> LoadAsync(long strategyProviderId, CancellationToken cancellationToken)
        {
            var request = new ProtoJMGetStrategyProviderReq
            {
                StrategyProviderId = strategyProviderId
            };

            // With a linked source, either the caller's token or the instance token stops the
            // request; the using disposes the linked source when the method returns.
            using var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_instanceCancellationToken, cancellationToken);
            var combinedCancellationToken = cancellationTokenSource.Token;

            await _cIdCommunicator.ReadyAsync(combinedCancellationToken)
                .HandleCancellation();
            // Only the token is checked after the readiness wait; if it was cancelled, the load
            // returns Fail instead of sending the request.
            if (combinedCancellationToken.IsCancellationRequested) return TryResult.Fail<IStrategyProvider>();

            var result = await _cIdCommunicator.SendRequestAsTask<ProtoJMGetStrategyProviderRes>(request, combinedCancellationToken)
                .HandleCancellation();
            // Cancellation during the send, or no result at all, both become Fail.
            if (combinedCancellationToken.IsCancellationRequested || result == null) return TryResult.Fail<IStrategyProvider>();

            if (!result.Succeed)
            {
                // A missing provider is a success holding null, so callers can tell a provider
                // that is gone from a server or transport failure; every other error becomes Fail.
                if (result.Error?.ErrorCode == StrategyProviderNotFoundErrorCode) return TryResult.From<IStrategyProvider>(null);

                return TryResult.Fail<IStrategyProvider>();
            }

            var responseModel = result.Response;
            return TryResult.From(_translator.ToDomain(responseModel.StrategyProvider).CastTo<IStrategyProvider>());
        }

        public Task<TryResult<IReadOnlyCollection<IStrategyProvider>>> LoadForSponsorAsync(CancellationToken cancellationToken)
        {
            return LoadAsyncInternal<ProtoJMStrategyProviderSearchRes>(CreateStrategyProviderSearchRequestForSponsor,
                response => response.StrategyProviderRoi, cancellationToken);
        }

        private async Task<TryResult<IReadOnlyCollection<IStrategyProvider>>> LoadAsyncInternal<TResponse>(
            Func<object> getRequest, Func<TResponse, List<ProtoJMStrategyProvider>> resultConverter, CancellationToken cancellationToken)
            where TResponse : class
        {
            using var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_instanceCancellationToken, cancellationToken);
            var combinedCancellationToken = cancellationTokenSource.Token;

            // Waits for both the communicator and the time service before anything is built or
            // sent.
            await ReadyStatusAsyncAwaiter.ReadyAsync(combinedCancellationToken, _cIdCommunicator, _timeService)
                .HandleCancellation();
            // Server time is required because CreateStrategyProviderSearchRequest computes
            // timestamps from ServerUtcNow, so without it the load fails before the request is
            // built.
            if (combinedCancellationToken.IsCancellationRequested || !_timeService.ServerUtcNow.HasValue)
                return TryResult.Fail<IReadOnlyCollection<IStrategyProvider>>();

            var getRequestValue = getRequest.Invoke();
            var result = await _cIdCommunicator.SendRequestAsTask<TResponse>(getRequestValue, combinedCancellationToken)
                .HandleCancellation();
            if (combinedCancellationToken.IsCancellationRequested) return TryResult.Fail<IReadOnlyCollection<IStrategyProvider>>();

            // A null result and one not marked as succeeded both become Fail.
            if (result?.Succeed != true) return TryResult.Fail<IReadOnlyCollection<IStrategyProvider>>();

            var responseModel = result.Response;
            // The converter picks the provider list out of the given response type. Each item is
            // translated and the list is wrapped as a success, so an empty list is still a
            // success.
            return resultConverter(responseModel)
                .Select(_translator.ToDomain)
                .ToList()
                .ToTryResult<IReadOnlyCollection<IStrategyProvider>>();
        }

        private ProtoJMStrategyProviderSearchReq CreateStrategyProviderSearchRequest(IStrategyProviderFilteredSettings filterSettings,
            int skip, int limit)
        {
            var brokerConfiguration = _brokerConfigurationRepository.CurrentBrokerConfiguration;
            // Search text with no characters is sent as null, and a null search text also turns on
            // the last-deal filter below.
            var searchText = filterSettings.SearchText.HasChars()
                ? filterSettings.SearchText
                : null;

            // Fixed filters: AllTimeRoi has only a lower bound, MinRoiValue, and providers without
            // open positions are included.
            var protoJmStrategyProviderSearchReq = new ProtoJMStrategyProviderSearchReq
            {
                Skip = skip,
                Limit = limit,
                Balance = MinimumStrategyProviderBalance,
                AllTimeRoi = new ProtoLongRange { From = MinRoiValue },
                BrokerNameForIsolatedPlant = brokerConfiguration.ImmutableSimplifiedName,
                ReturnWithoutOpenPositions = true,
                StrategyProviderName = searchText
            };

            // The last-deal cut-off applies only when browsing, not when searching by name. With
            // CopyStrategyProviderLastDealHours of 72, the timestamp is server time minus three
            // days, in milliseconds since 1970.
            if (searchText is null)
            {
                protoJmStrategyProviderSearchReq.LastDealTimestamp =
                    _timeService.ServerUtcNow.NotNull().Subtract(brokerConfiguration.CopyStrategyProviderLastDealHours.Hours())
                        .GetTotalMillisecondsFrom1970();
            }

            protoJmStrategyProviderSearchReq.SearchSortingType = _strategyProvidersSearchTypeToProtoTypeConverter.GetProtoType(filterSettings.SortingType);
            
            // Collects the broker names of accounts that have no parent account, without repeats;
            // two such accounts on one broker add that name once.
            protoJmStrategyProviderSearchReq.BrokerNameOfUserAccount.AddRange(
                _copyAccountsRepository.Accounts
                    .Where(a => !a.ParentAccountId.HasValue)
                    .Select(a => a.BrokerName)
                    .Distinct());

            // All leaves Live unset; Real sends true and any other account type sends false.
            if (filterSettings.AccountType != StrategyProviderAccountType.All)
            {
                protoJmStrategyProviderSearchReq.Live = filterSettings.AccountType == StrategyProviderAccountType.Real;
            }

            var roiProtoRange = filterSettings.Roi.ToProtoLongRange();
            // Roi is set only when the settings convert to a range; otherwise the field keeps the
            // value it was created with.
            if (roiProtoRange != null) protoJmStrategyProviderSearchReq.Roi = roiProtoRange;

            protoJmStrategyProviderSearchReq.TimeFrameRoi = filterSettings.RoiPeriod.ToProtoTimeFrameRoi();
            protoJmStrategyProviderSearchReq.FollowersAmount = filterSettings.FollowersAmount.ToProtoIntRange();
            protoJmStrategyProviderSearchReq.FundsInManagement = filterSettings.FundsInManagement.ToProtoLongRange();
            // The three fee filters have the same shape: a range from zero up to the chosen rate
            // converted to a percent.
            protoJmStrategyProviderSearchReq.CommissionRate = new ProtoIntRange
            {
                From = 0, To = filterSettings.CommissionRate.RateToPercent()
            };
            protoJmStrategyProviderSearchReq.ManagementFee = new ProtoIntRange
            {
                From = 0, To = filterSettings.ManagementFee.RateToPercent()
            };
            protoJmStrategyProviderSearchReq.PerformanceFee = new ProtoIntRange
            {
                From = 0, To = filterSettings.PerformanceFee.RateToPercent()
            };
            // Age All sends no ToTimestamp. Any other age sets it to server time minus that age's
            // span, in milliseconds since 1970.
            if (filterSettings.Age != StrategyAge.All)
            {
                protoJmStrategyProviderSearchReq.ToTimestamp = _timeService.ServerUtcNow.NotNull().Subtract(filterSettings.Age.ToTimeSpan())
                    .GetTotalMillisecondsFrom1970();
            }

            return protoJmStrategyProviderSearchReq;
        }

        private ProtoJMStrategyProviderSearchReq CreateStrategyProviderSearchRequestForSponsor()
        {
            // The sponsor search uses yearly ROI and the logged-in user's id, excludes stopped
            // providers and takes nothing from the filter settings.
            return new ProtoJMStrategyProviderSearchReq
            {
                TimeFrameRoi = ProtoTimeFrameRoi.Year,
                UserId = _cIdLoggedInUserService.LoggedInUser.NotNull().UserId,
                ReturnStopped = false,
                BrokerNameForIsolatedPlant = _brokerConfigurationRepository.CurrentBrokerConfiguration.ImmutableSimplifiedName,
                ReturnWithoutOpenPositions = true
            };
        }

        public virtual void Dispose()
        {
            // Cancels the shared source whose token every request links with, so requests still
            // waiting on it are cut short.
            _stopAllRequestsCancellationTokenSource.CancelAndDispose();
        }
    }
}
