/*
 * Creates an available-to-remove value source for a given follower provider, passing it the shared
 * funds, minimum investment and singular operation services.
 */
using Mobile.Domain.Async;
using Mobile.Domain.Copy.Conversions;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.FundsManagement.RemoveFunds;
using Core.Container;
using Mobile.Domain.Repositories;
using Mobile.ViewModels.Services.Copy;

namespace Mobile.Infrastructure.Copy.Followers.FundsManagement.RemoveFunds
{
    [Export(InstanceKind.Singleton, typeof(IAvailableToRemoveValueSourceFactory))]
    public sealed class AvailableToRemoveValueSourceFactory : IAvailableToRemoveValueSourceFactory
    {
        private readonly IAvailableFundsService _availableFundsService;
        private readonly IMinInvestmentService _minInvestmentService;
        private readonly ISingularAsyncOperationFactory _singularAsyncOperationFactory;

        public AvailableToRemoveValueSourceFactory(IAvailableFundsService availableFundsService,
            IMinInvestmentService minInvestmentService,
            ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            _availableFundsService = availableFundsService;
            _minInvestmentService = minInvestmentService;
            _singularAsyncOperationFactory = singularAsyncOperationFactory;
        }

        /// <summary>
        /// Each call returns a new source that starts fetching immediately; the caller owns it and
        /// must dispose it.
        /// </summary>
        public IAvailableToRemoveValueSource Create(IRepositoryItemProvider<IFollower> followerProvider)
        {
            return new AvailableToRemoveValueSource(followerProvider, _availableFundsService, _minInvestmentService, _singularAsyncOperationFactory);
        }
    }
}
