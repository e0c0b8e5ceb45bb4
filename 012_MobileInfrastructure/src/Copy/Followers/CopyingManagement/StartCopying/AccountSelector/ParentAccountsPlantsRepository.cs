/*
 * Keeps a collection of plants and their statuses for the distinct plant IDs of the parent
 * accounts. Any change to the accounts collection, and either source becoming ready again, starts
 * a singular async operation that requests the statuses and reconciles the collection. IsReady
 * turns false as soon as either source reports not ready, and turns true only after a
 * reconciliation completes. Account updates from the parent repository are forwarded unchanged as
 * AnyAccountUpdated. Dispose detaches every handler and disposes the operation.
 */
using Core.Container;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Collections;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Copy.Followers.CopyingManagement.StartCopying.AccountSelector
{
    [Export(InstanceKind.Transient, typeof(IParentAccountsPlantsRepository))]
    public sealed class ParentAccountsPlantsRepository : ReadyStatusProviderBase, IParentAccountsPlantsRepository,
        IDisposable
    {
        private readonly IParentAccountsRepository _parentAccountsRepository;
        private readonly IPlantStatusRequestService _plantStatusRequestService;
        private readonly RepositoryItemsCollection<Plant> _repositoryItemsCollection;
        private readonly ISingularAsyncOperation _singularAsyncOperation;

        public ParentAccountsPlantsRepository(IParentAccountsRepository parentAccountsRepository,
            IPlantStatusRequestService plantStatusRequestService, ISingularAsyncOperationFactory singularAsyncOperationFactory) : base(ThreadKind.Current)
        {
            _parentAccountsRepository = parentAccountsRepository;
            _plantStatusRequestService = plantStatusRequestService;
            _singularAsyncOperation =
                singularAsyncOperationFactory.Create("ParentAccountsPlantsRepository", RequestPlantStatuses);
            _repositoryItemsCollection = new RepositoryItemsCollection<Plant>(ThreadKind.Current);
            _parentAccountsRepository.Accounts.Changed += StartRequestPlantStatusesOperation;
            _parentAccountsRepository.AccountUpdated += OnAccountUpdated;
            _parentAccountsRepository.IsReadyChanged += OnParentAccountsRepositoryReadyChanged;
            _plantStatusRequestService.IsReadyChanged += OnPlantStatusRequestServiceIsReadyChanged;
            // Runs the first request straight away. If either source is not ready yet, the request
            // returns early, and the ready-changed handlers start it again later.
            StartRequestPlantStatusesOperation();
        }

        public IRepositoryItems<Plant> Items => _repositoryItemsCollection;

        private void OnPlantStatusRequestServiceIsReadyChanged()
        {
            if (_plantStatusRequestService.IsNotReady())
            {
                // Readiness drops at once, but the current plant items are left in place until the
                // next successful request.
                IsReady = false;
                return;
            }

            StartRequestPlantStatusesOperation();
        }

        private void OnParentAccountsRepositoryReadyChanged()
        {
            if (_parentAccountsRepository.IsNotReady())
            {
                IsReady = false;
                return;
            }

            StartRequestPlantStatusesOperation();
        }

        public event Action? AnyAccountUpdated;

        public void Dispose()
        {
            _parentAccountsRepository.Accounts.Changed -= StartRequestPlantStatusesOperation;
            _parentAccountsRepository.AccountUpdated -= OnAccountUpdated;
            _parentAccountsRepository.IsReadyChanged -= OnParentAccountsRepositoryReadyChanged;
            _plantStatusRequestService.IsReadyChanged -= OnPlantStatusRequestServiceIsReadyChanged;
            _singularAsyncOperation.Dispose();
        }

        private void OnAccountUpdated()
        {
            AnyAccountUpdated.Raise();
        }

        private async Task RequestPlantStatuses(IPublicCancellationToken publicCancellationToken)
        {
            // Returns without touching IsReady, so a request made while a source is not ready
            // leaves readiness as the handlers set it.
            if (!_parentAccountsRepository.IsReady || !_plantStatusRequestService.IsReady)
                return;
            // Distinct means each plant is requested once. For example, accounts on plants 3, 3
            // and 5 give the request [3, 5].
            var plantIds = _parentAccountsRepository.Accounts.Select(a => a.PlantId).Distinct().ToArray();
            var plantStatuses = await _plantStatusRequestService.GetPlantStatusesAsync(publicCancellationToken, plantIds).HandleCancellationForNullable();

            // A null result leaves both the collection and IsReady unchanged.
            if (plantStatuses == null)
                return;
            // Drops plants whose IDs are not keys in the returned statuses.
            var itemsToRemove = _repositoryItemsCollection.Where(i => plantStatuses.All(pair => pair.Key != i.PlantId));
            _repositoryItemsCollection.RemoveRange(itemsToRemove);
            // Only IDs not already in the collection produce new Plant items. Existing items are
            // kept as they are.
            var itemsToAdd = plantStatuses.Where(p => _repositoryItemsCollection.All(i => i.PlantId != p.Key))
                .Select(pair => new Plant(pair.Key, pair.Value));
            _repositoryItemsCollection.AddRange(itemsToAdd);
            IsReady = true;
        }

        private void StartRequestPlantStatusesOperation()
        {
            _singularAsyncOperation.Start();
        }
    }
}
