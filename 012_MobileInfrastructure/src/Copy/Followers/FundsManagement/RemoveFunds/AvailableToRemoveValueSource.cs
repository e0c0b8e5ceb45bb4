/*
 * Computes how much a follower can remove from the account and publishes the amount as a
 * main-thread value source. Each change in the follower provider restarts one singular async
 * operation, which asks for the available funds and, for an actively following follower, subtracts
 * the minimum investment, then invalidates so readers pick up the stored value.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain.Async;
using Mobile.Domain.Copy.Conversions;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.FundsManagement.RemoveFunds;
using Mobile.Domain.Repositories;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services.Copy;
using Core.Tools.Cancellation;
using Core.Tools.Threading;

namespace Mobile.Infrastructure.Copy.Followers.FundsManagement.RemoveFunds
{
    public sealed class AvailableToRemoveValueSource : ValueSource<decimal?>, IAvailableToRemoveValueSource
    {
        private readonly IAvailableFundsService _availableFundsService;
        private readonly IRepositoryItemProvider<IFollower> _followerProvider;
        private readonly IMinInvestmentService _minInvestmentService;
        private readonly ISingularAsyncOperation _singularAsyncOperation;
        /// <summary>
        /// Last computed amount; CalculateValue just returns it, and it is only set inside
        /// RequestData.
        /// </summary>
        private decimal? _value;

        public AvailableToRemoveValueSource(IRepositoryItemProvider<IFollower> followerProvider,
            IAvailableFundsService availableFundsService,
            IMinInvestmentService minInvestmentService,
            ISingularAsyncOperationFactory singularAsyncOperationFactory) : base(ThreadKind.Main)
        {
            _followerProvider = followerProvider;
            _availableFundsService = availableFundsService;
            _minInvestmentService = minInvestmentService;
            _singularAsyncOperation =
                singularAsyncOperationFactory.Create(nameof(AvailableToRemoveValueSource), RequestData);

            _followerProvider.ItemUpdatedOrReplaced += RequestData;
            _followerProvider.IsReadyChanged += RequestData;
            // Starts the first fetch right away instead of waiting for a provider event.
            _singularAsyncOperation.Start();
        }

        public void Dispose()
        {
            _followerProvider.ItemUpdatedOrReplaced -= RequestData;
            _followerProvider.IsReadyChanged -= RequestData;
            _singularAsyncOperation.Dispose();
        }

        protected override decimal? CalculateValue()
        {
            return _value;
        }

        private void RequestData()
        {
            _singularAsyncOperation.Start();
        }

        private async Task RequestData(IPublicCancellationToken publicCancellationToken)
        {
            // With no ready follower the value is cleared to null and readers are notified.
            if (!_followerProvider.IsReady || _followerProvider.Item == null)
            {
                _value = null;
                Invalidate();
                return;
            }

            var availableFundsInfo = await _availableFundsService.GetAvailableFundsAsync(
                _followerProvider.Item.TraderLogin,
                _followerProvider.Item.PlantId, true, publicCancellationToken);
            // A null reply leaves the previous value in place and triggers no invalidation.
            if (availableFundsInfo is null)
            {
                return;
            }

            _value = availableFundsInfo.AvailableFunds;

            // Readiness is checked again because it can change during the await. Example: with
            // 1000 available and a minimum investment of 200, an active follower gets 800, while a
            // follower with any other status gets 1000.
            if (_followerProvider.IsReady && _followerProvider.Item.FollowerStatus == FollowerStatus.FollowingActive)
            {
                var minInvestment = await _minInvestmentService.CalculateMinInvestment(_followerProvider.Item, publicCancellationToken);
                _value = _value - minInvestment;
            }

            Invalidate();
        }
    }
}
