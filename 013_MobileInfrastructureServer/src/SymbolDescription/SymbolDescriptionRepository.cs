using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.SymbolDescription;

namespace Mobile.Infrastructure.Server.SymbolDescription
{
    /// <summary>
    /// Symbol descriptions as the loader gets them from the trading server, kept per symbol id once one has come in (a
    /// missing one is asked for again next time). Ready while the loader is.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(ISymbolDescriptionRepository))]
    public class SymbolDescriptionRepository : ReadyStatusWrapper, ISymbolDescriptionRepository
    {
        private readonly ConcurrentDictionary<long, ISymbolDescription> _descriptions = new ConcurrentDictionary<long, ISymbolDescription>();
        private readonly ISymbolDescriptionLoader _symbolDescriptionLoader;

        public SymbolDescriptionRepository(ISymbolDescriptionLoader symbolDescriptionLoader)
            : base(symbolDescriptionLoader)
        {
            _symbolDescriptionLoader = symbolDescriptionLoader;
        }

        public async Task<ISymbolDescription> GetAsync(long symbolId, CancellationToken cancellationToken)
        {
            if (_descriptions.TryGetValue(symbolId, out var description))
            {
                return description;
            }

            description = await _symbolDescriptionLoader.LoadAsync(symbolId, cancellationToken);
            if (description != null)
            {
                _descriptions[symbolId] = description;
            }

            return description;
        }
    }
}
