/*
 * Builds a size context for a symbol whose starting size is the default that
 * ISymbolDefaultSizeService holds for that symbol and group, and stores the group in the context
 * too. The default is read once, at creation, so later changes to it do not reach an existing
 * context.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;

[Export(InstanceKind.Singleton, typeof(ISizeContextFactory))]
public sealed class SizeContextFactory : ISizeContextFactory
{
    private readonly ISymbolDefaultSizeService _symbolDefaultSizeService;

    public SizeContextFactory(ISymbolDefaultSizeService symbolDefaultSizeService)
    {
        _symbolDefaultSizeService = symbolDefaultSizeService;
    }

    public ISizeContext Create(ISymbol symbol, DefaultOrderSizeGroup group)
    {
        return new SizeContext(_symbolDefaultSizeService.GetDefaultSize(symbol, group), group);
    }
}
