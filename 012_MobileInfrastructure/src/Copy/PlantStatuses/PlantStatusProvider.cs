/*
 * Keeps an in-memory map from plant id to plant status so that lookups can skip the request
 * service. The whole map is refilled for every plant id in the brokers repository at construction
 * and whenever the request service or the repository reports a change in readiness. Plant ids that
 * are not in the map are fetched one at a time and added to it. The bulk fill clears the map first
 * and, once its request completes, tells the available-requests status service that plant statuses
 * are loaded.
 */
namespace Mobile.Infrastructure.Copy.PlantStatuses;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Domain.Async;
using Domain.Copy;
using Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Domain.Copy.PlantStatuses;
using Domain.Extensions;

[Export(typeof(IPlantStatusProvider))]
public class PlantStatusProvider : IPlantStatusProvider
{
	// Fields:
	// - Private:
	private readonly ICopyAvailableRequestsStatusService _availableRequestsStatusService;
	private readonly IBrokersRepository _brokersRepository;
	private readonly ISingularAsyncOperation _cachePlantStatusesOperation;
	private readonly IPlantStatusRequestService _plantStatusRequestService;
	/// <summary>
	/// Shared by the bulk fill and by single lookups.
	/// </summary>
	private readonly Dictionary<string, PlantStatus> _statusesCache;

	public PlantStatusProvider(IPlantStatusRequestService plantStatusRequestService, IBrokersRepository brokersRepository,
		ISingularAsyncOperationFactory singularAsyncOperationFactory, ICopyAvailableRequestsStatusService availableRequestsStatusService)
	{
		_plantStatusRequestService = plantStatusRequestService;
		_brokersRepository = brokersRepository;
		_availableRequestsStatusService = availableRequestsStatusService;

		_statusesCache = new Dictionary<string, PlantStatus>();
		// Wraps the bulk fill in a single named operation, which the readiness handlers restart.
		_cachePlantStatusesOperation = singularAsyncOperationFactory.Create(nameof(PlantStatusProvider), CachePlantStatusesAsync);

		_plantStatusRequestService.IsReadyChanged += RestartCachePlantStatusesOperation;
		_brokersRepository.IsReadyChanged += RestartCachePlantStatusesOperation;

		// Starts a fill at once. If either dependency is not ready yet, the fill only clears the
		// map, and a later readiness change starts it again.
		RestartCachePlantStatusesOperation();
	}

	public async Task<PlantStatus?> GetPlantStatusAsync(string plantId, IPublicCancellationToken cancellationToken)
	{
		// A cached status is returned without waiting for the request service to be ready.
		if (_statusesCache.TryGetValue(plantId, out var plantStatus))
		{
			return plantStatus;
		}

		await _plantStatusRequestService.ReadyAsync(cancellationToken);
		var result = await _plantStatusRequestService.GetPlantStatusAsync(plantId, cancellationToken);
		// Only statuses that were found are cached, so an unknown plant id is requested again on
		// every call.
		if (result.HasValue)
		{
			_statusesCache[plantId] = result.Value;
		}

		return result;
	}

	private void RestartCachePlantStatusesOperation() => _cachePlantStatusesOperation.Start();

	private async Task CachePlantStatusesAsync(IPublicCancellationToken cancellationToken)
	{
		// Clearing first means that a lost readiness leaves no stale statuses behind.
		_statusesCache.Clear();

		if (_brokersRepository.IsNotReady() || _plantStatusRequestService.IsNotReady())
		{
			return;
		}

		var plantIds = _brokersRepository.Items
			.Select(item => item.Account.PlantId)
			.ToArray();
		var result = await _plantStatusRequestService.GetPlantStatusesAsync(cancellationToken, plantIds);
		// A null result leaves the map empty, but statuses are still marked as loaded below.
		if (result != null)
		{
			result.ForEach(pair => _statusesCache[pair.Key] = pair.Value);
		}

		_availableRequestsStatusService.SetPlantStatusesLoaded();
	}

	public void Dispose()
	{
		// The handlers are detached before the operation is disposed, so a readiness change cannot
		// restart the disposed operation.
		_plantStatusRequestService.IsReadyChanged -= RestartCachePlantStatusesOperation;
		_brokersRepository.IsReadyChanged -= RestartCachePlantStatusesOperation;

		_cachePlantStatusesOperation.Dispose();
	}
}
