/*
 * Application-wide factory that creates a per-symbol position count source over the shared
 * position repository; each call returns a new source registered as a listener on that repository,
 * so callers must dispose it.
 */
using Core.Container;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.ValueSources.Positions;

[Export(InstanceKind.SingleInstancePerApplication, new[] { typeof(ISymbolPositionsCountValueSourceFactory) })]
public class SymbolPositionsCountValueSourceFactory : ISymbolPositionsCountValueSourceFactory
{
    private readonly IPositionRepository _positionRepository;

    public SymbolPositionsCountValueSourceFactory(IPositionRepository positionRepository)
    {
        _positionRepository = positionRepository;
    }

    public IPositionsCountValueSource Create(string symbolName)
    {
        return new PositionsCountValueSource(symbolName, _positionRepository);
    }
}
