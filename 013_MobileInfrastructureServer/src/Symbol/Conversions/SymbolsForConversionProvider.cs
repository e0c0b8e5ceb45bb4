/*
 * Exposes conversion-symbol lookups as a shared service whose readiness is derived from both the
 * server communicator and the symbol repository through the wrapper base. Each Get call builds a
 * new promise that sends its own request at once, so nothing is cached and repeated calls go to
 * the server again.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers;

namespace Mobile.Infrastructure.Server.Symbol.Conversions
{
	[Export(InstanceKind.SharedPerApplication, typeof(ISymbolsForConversionProvider))]
	public class SymbolsForConversionProvider : ReadyStatusWrapper, ISymbolsForConversionProvider
	{
		private readonly IServerCommunicator _communicator;
		private readonly ISymbolRepository _symbolRepository;

		public SymbolsForConversionProvider(IServerCommunicator communicator,
			ISymbolRepository symbolRepository)
			: base(communicator, symbolRepository)
		{
			_communicator = communicator;
			_symbolRepository = symbolRepository;
		}

		/// <summary>
		/// Get itself does not check readiness, and null assets make the promise constructor throw
		/// here.
		/// </summary>
		public IPromise<GetSymbolsForConversionResult> Get(IAsset @from, IAsset to)
		{
			return new GetSymbolsForConversionPromise(@from, to, _communicator, _symbolRepository);
		}
	}
}
