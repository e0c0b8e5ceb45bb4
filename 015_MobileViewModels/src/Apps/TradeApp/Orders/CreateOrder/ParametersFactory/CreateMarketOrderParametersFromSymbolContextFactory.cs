using Core.Container;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ParametersFactory;

[Export(InstanceKind.Transient, typeof(ICreateMarketOrderParametersFromSymbolContextFactory))]
public sealed class CreateMarketOrderParametersFromSymbolContextFactory : ICreateMarketOrderParametersFromSymbolContextFactory
{
    private readonly ISymbolContext _symbolContext;

    public CreateMarketOrderParametersFromSymbolContextFactory(ISymbolContext symbolContext)
    {
        _symbolContext = symbolContext;
    }

    /// <summary>
    /// The symbol name is read from the context when Create runs, so the page opens on the
    /// context's current symbol.
    /// </summary>
    public CreateOrderViewModelParameters Create()
    {
        return new CreateOrderViewModelParameters
        {
            SymbolName = _symbolContext.Value?.Name,
            DesiredTabKind = CreateOrderTabKind.Market
        };
    }
}
