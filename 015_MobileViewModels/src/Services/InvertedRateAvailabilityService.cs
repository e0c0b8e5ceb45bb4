using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Services
{
	[Export(InstanceKind.SingleInstancePerApp, typeof(IInvertedRateAvailabilityService))]
	public class InvertedRateAvailabilityService : IInvertedRateAvailabilityService
	{
		private readonly IBuildConfiguration _buildConfiguration;

		private readonly IIsForexSymbolService _isForexSymbolService;

		public InvertedRateAvailabilityService(IBuildConfiguration buildConfiguration, IIsForexSymbolService isForexSymbolService)
		{
			_buildConfiguration = buildConfiguration;
			_isForexSymbolService = isForexSymbolService;
		}

		public bool IsInvertedRateAvailable(ISymbol symbol)
		{
			// Inverted rates are offered only for forex symbols, and never when the build is
			// configured for the Elronex broker.
			return !_buildConfiguration.IsElronexBroker
				&& _isForexSymbolService.IsForexSymbol(symbol);
		}
	}
}
