using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Services.CurrentSymbol;

/// <summary>
/// The context of the symbol that the full-screen chart shows: made anew (the old one disposed) whenever that symbol
/// changes; null while the chart has no symbol.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICurrentSymbolContextService))]
public sealed class CurrentSymbolContextService : ICurrentSymbolContextService
{
    private readonly IFullScreenChartSymbolProvider _fullScreenChartSymbolProvider;
    private readonly ISymbolContextFactoryWithoutLifetimeScope _symbolContextFactory;

    public CurrentSymbolContextService(IFullScreenChartSymbolProvider fullScreenChartSymbolProvider,
        ISymbolContextFactoryWithoutLifetimeScope symbolContextFactory)
    {
        _fullScreenChartSymbolProvider = fullScreenChartSymbolProvider;
        _symbolContextFactory = symbolContextFactory;
        _fullScreenChartSymbolProvider.Changed += OnSymbolChanged;
        OnSymbolChanged();
    }

    public ISymbolContext CurrentSymbolContext { get; private set; }

    public event Action SymbolContextChanged;

    private void OnSymbolChanged()
    {
        CurrentSymbolContext?.Dispose();
        var symbol = _fullScreenChartSymbolProvider.Symbol;
        CurrentSymbolContext = symbol == null ? null : _symbolContextFactory.CreateForSymbol(symbol);
        SymbolContextChanged.Raise();
    }
}
