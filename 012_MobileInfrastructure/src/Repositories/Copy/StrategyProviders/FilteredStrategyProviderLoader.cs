/*
 * A strategy-provider loader whose IsReady follows the copy availability status. It subscribes to
 * StatusChanged and evaluates once immediately so the flag is correct from construction. It
 * unsubscribes in Dispose before base cleanup. It matches FavoriteStrategyProviderLoader except
 * for the readiness test.
 */
using Core.Container;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Parameters;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Copy.StrategyProviders;
using Mobile.Infrastructure.Translators;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders;

[Export(typeof(IFilteredStrategyProviderLoader))]
public class FilteredStrategyProviderLoader : StrategyProviderLoader, IFilteredStrategyProviderLoader
{
	private readonly ICopyAvailableRequestsStatusReader _availableRequestsStatusReader;

	public FilteredStrategyProviderLoader(ICIdCommunicator cIdCommunicator, 
		IStrategyProviderTranslator strategyProviderTranslator, 
		ITimeService timeService, 
		IBrokerConfigurationRepository brokerConfigurationRepository, 
		IStrategyProvidersSearchTypeToProtoTypeConverter strategyProvidersSearchTypeToProtoTypeConverter, 
		ICopyAvailableRequestsStatusReader availableRequestsStatusReader, 
		ICIdLoggedInUserService cIdLoggedInUserService, 
		ICopyAccountsRepository copyAccountsRepository) 
		: base(
			cIdCommunicator, 
			strategyProviderTranslator, 
			timeService, 
			brokerConfigurationRepository, 
			strategyProvidersSearchTypeToProtoTypeConverter,
			cIdLoggedInUserService,
			copyAccountsRepository)
	{
		_availableRequestsStatusReader = availableRequestsStatusReader;
		
		_availableRequestsStatusReader.StatusChanged += UpdateIsReady;

		UpdateIsReady();
	}

	private void UpdateIsReady()
	{
		// Any status other than NotAvailable counts as ready, including statuses other than
		// Available. The favourites loader instead requires exactly Available.
		IsReady = _availableRequestsStatusReader.Status != AvailableStatus.NotAvailable;
	}

	public override void Dispose()
	{
		_availableRequestsStatusReader.StatusChanged -= UpdateIsReady;
		
		base.Dispose();
	}
}
