/*
 * Single-instance factory that keeps the shared dependencies and builds a new SymbolTradeViewModel
 * on each Create call.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Symbols.Trade.RegularTrade;
using Mobile.ViewModels.Symbols.Trade.QuickTrade;

namespace Mobile.ViewModels.Symbols.Trade;

[Export(InstanceKind.SingleInstance, new[] { typeof(ISymbolTradeViewModelFactory) })]
public class SymbolTradeViewModelFactory : ISymbolTradeViewModelFactory
{
   private readonly IQuickTradeService _quickTradeService;
   private readonly ISymbolQuickTradeViewModelFactory _symbolQuickTradeViewModelFactory;
   // Not called here; each SymbolTradeViewModel calls it once with its own symbol context.
   private readonly Func<ISymbolContext, ISymbolRegularTradeViewModel> _symbolRegularTradeViewModelFactory;

   public SymbolTradeViewModelFactory(
      Func<ISymbolContext, ISymbolRegularTradeViewModel> symbolRegularTradeViewModelFactory,
      ISymbolQuickTradeViewModelFactory symbolQuickTradeViewModelFactory,
      IQuickTradeService quickTradeService)
   {
      _symbolRegularTradeViewModelFactory = symbolRegularTradeViewModelFactory;
      _symbolQuickTradeViewModelFactory = symbolQuickTradeViewModelFactory;
      _quickTradeService = quickTradeService;
   }

   // Every call returns a fresh transient instance that shares this factory's quick-trade service.
   // The factory keeps no reference to it, so disposing the result falls to the caller.
   public ISymbolTradeViewModel Create(ISymbolContext symbolContext, ISizeContext sizeContext, string methodName)
      => new SymbolTradeViewModel(symbolContext, sizeContext, methodName, _symbolRegularTradeViewModelFactory,
         _symbolQuickTradeViewModelFactory, _quickTradeService);
}
