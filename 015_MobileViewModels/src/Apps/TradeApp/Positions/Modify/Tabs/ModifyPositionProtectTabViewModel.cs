/*
 * Edits the position's stop loss and LanmeTor, then sends them. The constructor creates two
 * private contexts, seeds them from the position's current protections, and hands them, with the
 * shared symbol, side and position contexts, to editor view models built by factories. An error
 * change in either editor re-evaluates ModifyCommand and the sticky button through the same
 * CanModify. Modify turns both contexts back into prices, sends one modify-position command and
 * closes the screen.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Orders.Modify.Position;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;

/// <summary>
/// Protect tab of the modify-position screen: the stop loss and take profit editors of the position,
/// started from the protections it has now, and the command that sends both to the server in one
/// modify request and closes the screen. Created through IModifyPositionProtectTabViewModelFactory.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IModifyPositionProtectTabViewModel))]
public sealed class ModifyPositionProtectTabViewModel : TabViewModel, IModifyPositionProtectTabViewModel
{
	private readonly ICloseScreenService _closeScreenService;
	private readonly IPositionContext _positionContext;
	private readonly IStopLossContext _stopLossContext;
	/// <summary>
	/// Created here and seeded below. The LanmeTor editor works on it, and Modify reads its price
	/// back.
	/// </summary>
	private readonly ILanmeTorContext _lanmeTorContext;
	private readonly ITradeCommandFactory _tradeCommandFactory;
	private readonly ITradingCommandService _tradingCommandService;

	public ModifyPositionProtectTabViewModel(ICloseScreenService closeScreenService,
		IPositionContext positionContext,
		IContext<TradeSide> tradeSideContext,
		ISymbolContext symbolContext,
		ISymbolInfoContextViewModel symbolInfoContextViewModel,
		IContextFactory contextFactory,
		IModifyPositionStopLossViewModelFactory stopLossViewModelFactory,
		IModifyPositionLanmeTorViewModelFactory lanmeTorViewModelFactory,
		ITradeCommandFactory tradeCommandFactory,
		ITradingCommandService tradingCommandService,
		IMobileRelayCommandFactory mobileRelayCommandFactory)
	{
		_closeScreenService = closeScreenService;
		_positionContext = positionContext;
		_tradeCommandFactory = tradeCommandFactory;
		_tradingCommandService = tradingCommandService;
		SymbolInfoViewModel = symbolInfoContextViewModel;

		// The editors start from the protections the position has now.
		var position = positionContext.Value;
		var digitsInfo = position.Symbol.DigitsInfo;
		_stopLossContext = contextFactory.CreateStopLossContext();
		// Seeded from the position's stop loss with the side, the digits and the entry price.
		// Modify reads the price back with the same three inputs, so both directions use one
		// reference.
		_stopLossContext.SetPips(position.StopLoss, position.TradeSide, digitsInfo, position.EntryPrice);
		_stopLossContext.IsGuaranteed = position.IsGuaranteedStopLoss;
		_stopLossContext.IsTrailing = position.IsStopLossTrailing;
		// When the position has no trigger method, the context keeps the one it was created with.
		_stopLossContext.TriggerMethod = position.StopLossTriggerMethod ?? _stopLossContext.TriggerMethod;
		_lanmeTorContext = contextFactory.CreateLanmeTorContext();
		_lanmeTorContext.SetPips(position.LanmeTor, position.TradeSide, digitsInfo, position.EntryPrice);

		StopLossViewModel = stopLossViewModelFactory.Create(symbolContext, tradeSideContext, positionContext, _stopLossContext);
		LanmeTorViewModel = lanmeTorViewModelFactory.Create(symbolContext, tradeSideContext, positionContext, _lanmeTorContext);
		StopLossViewModel.ErrorsChanged += OnErrorsChanged;
		LanmeTorViewModel.ErrorsChanged += OnErrorsChanged;
		ModifyCommand = mobileRelayCommandFactory.Create(Modify, CanModify);
	}

	// The modify tab is titled Modify.
	public override string Title => $"{MobileStrings.SL}/{MobileStrings.TP}";

	public override string AnalyticScreenId => AnalyticScreen.ModifyPositionProtect;

	public ISymbolInfoContextViewModel SymbolInfoViewModel { get; }

	/// <summary>
	/// Read live from the position context on every get.
	/// </summary>
	public decimal EntryPrice => _positionContext.Value.EntryPrice;

	public IModifyPositionStopLossViewModel StopLossViewModel { get; }

	public IModifyPositionLanmeTorViewModel LanmeTorViewModel { get; }

	public IMobileCommand ModifyCommand { get; }

	/// <summary>
	/// Errors in either editor give Disabled. With no errors, the position's own side picks the
	/// colour, not the side context: Buy gives EnabledBuy and Sell gives EnabledSell.
	/// </summary>
	public StickyButtonState StickyButtonState => !CanModify()
		? StickyButtonState.Disabled
		: _positionContext.Value.TradeSide == TradeSide.Buy ? StickyButtonState.EnabledBuy : StickyButtonState.EnabledSell;

	public void OnActivated()
	{
		// Each time the tab becomes active, both editors are asked to recompute their errors.
		StopLossViewModel.RefreshErrors();
		LanmeTorViewModel.RefreshErrors();
	}

	/// <summary>
	/// Deactivation needs no work here.
	/// </summary>
	public void OnDeactivated()
	{
	}

	/// <summary>
	/// Both editors must be free of errors. The command and the button state share this check.
	/// </summary>
	private bool CanModify() => !StopLossViewModel.HasErrors && !LanmeTorViewModel.HasErrors;

	private void OnErrorsChanged()
	{
		// Both the command and the button depend on CanModify, so both are refreshed together.
		ModifyCommand.RaiseCanExecuteChanged();
		RaisePropertyChanged(nameof(StickyButtonState));
	}

	/// <summary>
	/// Sends the stop loss and take profit of the editors in one modify request, as the chart's
	/// protection lines do, and closes the screen.
	/// </summary>
	private void Modify()
	{
		var position = _positionContext.Value;
		var digitsInfo = position.Symbol.DigitsInfo;
		// Converted with the same side, digits and entry price used for seeding.
		var stopLossPrice = _stopLossContext.GetPrice(position.TradeSide, digitsInfo, position.EntryPrice);
		// Builds the absolute stop loss from the price and the context's trigger, trailing and
		// guaranteed settings. The result goes to the command as it is.
		var stopLoss = AbsoluteStopLoss.TryCreate(stopLossPrice, _stopLossContext.TriggerMethod, _stopLossContext.IsTrailing, _stopLossContext.IsGuaranteed);
		var lanmeTor = _lanmeTorContext.GetPrice(position.TradeSide, digitsInfo, position.EntryPrice);

		// A single command carries both protections.
		_tradingCommandService.ExecuteCommandWithNotification(_tradeCommandFactory.ModifyPositionCommand(position, stopLoss, lanmeTor));
		// Closes right after sending, without waiting for the result.
		_closeScreenService.Close();
	}

	public override void Dispose()
	{
		// Handlers are removed before the command and the editors are disposed, so OnErrorsChanged
		// cannot run on a disposed command.
		StopLossViewModel.ErrorsChanged -= OnErrorsChanged;
		LanmeTorViewModel.ErrorsChanged -= OnErrorsChanged;
		ModifyCommand.Dispose();
		StopLossViewModel.Dispose();
		LanmeTorViewModel.Dispose();
		base.Dispose();
	}
}
