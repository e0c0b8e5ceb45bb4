/*
 * Combines a regular-trade child and a quick-trade child for one symbol, and publishes whether
 * quick trade is enabled. The constructor builds both children from the injected factories; only
 * the quick-trade child also receives the size context and methodName. It then subscribes to the
 * quick-trade service's change event, which refreshes the calculated flag. Activate and Deactivate
 * reach only the quick-trade child.
 */
using System;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Symbols.Trade.RegularTrade;
using Mobile.ViewModels.Symbols.Trade.QuickTrade;

namespace Mobile.ViewModels.Symbols.Trade;

[Export(InstanceKind.Transient, new[] { typeof(ISymbolTradeViewModel) })]
public sealed class SymbolTradeViewModel : ViewModel, ISymbolTradeViewModel
{
   // Reads IsQuickTradeEnabled from the service and is refreshed through UpdateIsQuickTradeEnabled
   // each time the service raises its change event.
   private readonly ICalculatedField<bool> _isQuickTradeEnabled;
   private readonly IQuickTradeService _quickTradeService;

   public SymbolTradeViewModel(
      ISymbolContext symbolContext,
      ISizeContext sizeContext,
      string methodName,
      Func<ISymbolContext, ISymbolRegularTradeViewModel> symbolRegularTradeViewModelFactory,
      ISymbolQuickTradeViewModelFactory symbolQuickTradeViewModelFactory,
      IQuickTradeService quickTradeService)
   {
      _quickTradeService = quickTradeService;
      _isQuickTradeEnabled = CalculatedFields.CreateCalculatedField<bool>(this, nameof(IsQuickTradeEnabled),
         () => _quickTradeService.IsQuickTradeEnabled);
      RegularTradeViewModel = symbolRegularTradeViewModelFactory(symbolContext);
      QuickTradeViewModel = symbolQuickTradeViewModelFactory.Create(symbolContext, sizeContext, methodName);
      _quickTradeService.IsQuickTradeModeEnabledChanged += UpdateIsQuickTradeEnabled;
   }

   public bool IsQuickTradeEnabled => _isQuickTradeEnabled.Value;

   public ISymbolRegularTradeViewModel RegularTradeViewModel { get; }

   public ISymbolQuickTradeViewModel QuickTradeViewModel { get; }

   public void Activate()
      => QuickTradeViewModel.Activate();

   public void Deactivate()
      => QuickTradeViewModel.Deactivate();

   private void UpdateIsQuickTradeEnabled()
      => _isQuickTradeEnabled.Refresh();

   public override void Dispose()
   {
      // The service is shared through a single-instance factory and outlives this transient view
      // model, so the handler is removed first; otherwise the service would keep this instance
      // reachable and keep refreshing it after disposal.
      _quickTradeService.IsQuickTradeModeEnabledChanged -= UpdateIsQuickTradeEnabled;
      RegularTradeViewModel.Dispose();
      QuickTradeViewModel.Dispose();
      base.Dispose();
   }
}
