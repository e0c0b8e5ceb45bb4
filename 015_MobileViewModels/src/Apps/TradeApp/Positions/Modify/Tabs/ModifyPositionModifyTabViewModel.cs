/*
 * Lets the user set the size and side the position should have, and sends the matching change.
 * Size and side live in shared contexts. Each text and the button state are computed on every read
 * from the action the modify action service picks for the position, the size and the side. Changes
 * to the size, the side, the position or the size errors all run one handler, which pushes the
 * values into the summary, raises the derived properties and re-evaluates the three commands.
 * Modify picks the action again at press time, sends its command if there is one, and then closes
 * the screen.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Orders.Modify.Position;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;

/// <summary>
/// Modify tab of the modify-position screen: the position's summary, the size and side it should have, and the
/// button that sends what the modify action service picks for them (a partial close, an increase, a reverse or a
/// close), whose texts and state come from the state provider. The size, side and summary are the screen's.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ModifyPositionModifyTabViewModel))]
public sealed class ModifyPositionModifyTabViewModel : TabViewModel, IModifyPositionTabViewModel
{
	private readonly ICloseScreenService _closeScreenService;
	private readonly IPositionContext _positionContext;
	private readonly ISizeContext _sizeContext;
	/// <summary>
	/// A shared context. The Buy and Sell commands write to it, and its ValueChanged event drives
	/// the refresh.
	/// </summary>
	private readonly IContext<TradeSide> _tradeSideContext;
	private readonly ISymbolContext _symbolContext;
	private readonly IModifyPositionActionService _modifyPositionActionService;
	private readonly IModifyPositionStateProvider _stateProvider;
	private readonly ITradingCommandService _tradingCommandService;
	private readonly IQuickTradeCheckToleranceSettingsService _checkToleranceSettingsService;

	public ModifyPositionModifyTabViewModel(ICloseScreenService closeScreenService,
		IPositionContext positionContext,
		ISizeContext sizeContext,
		IContext<TradeSide> tradeSideContext,
		ISymbolContext symbolContext,
		IPositionContextViewModel positionContextViewModel,
		Func<ISizeContext, ISymbolContext, ISizeViewModelWithDescription> sizeViewModelFactory,
		IModifyPositionActionService modifyPositionActionService,
		IModifyPositionStateProvider stateProvider,
		ITradingCommandService tradingCommandService,
		IQuickTradeCheckToleranceSettingsService checkToleranceSettingsService,
		IMobileRelayCommandFactory mobileRelayCommandFactory)
	{
		_closeScreenService = closeScreenService;
		_positionContext = positionContext;
		_sizeContext = sizeContext;
		_tradeSideContext = tradeSideContext;
		_symbolContext = symbolContext;
		_modifyPositionActionService = modifyPositionActionService;
		_stateProvider = stateProvider;
		_tradingCommandService = tradingCommandService;
		_checkToleranceSettingsService = checkToleranceSettingsService;
		PositionContextViewModel = positionContextViewModel;
		// The size editor is built here from the shared contexts, so this tab disposes it. The
		// injected summary view model is not disposed here.
		SizeViewModel = sizeViewModelFactory(sizeContext, symbolContext);

		// Each side button is executable only while the other side is selected. Pressing Buy sets
		// the context, whose ValueChanged runs OnDesiredPositionChanged, and that re-raises
		// CanExecute, so Buy greys out and Sell becomes available.
		BuyCommand = mobileRelayCommandFactory.Create(() => _tradeSideContext.Value = TradeSide.Buy, () => _tradeSideContext.Value != TradeSide.Buy);
		SellCommand = mobileRelayCommandFactory.Create(() => _tradeSideContext.Value = TradeSide.Sell, () => _tradeSideContext.Value != TradeSide.Sell);
		// Modify is executable whenever the button state is not Disabled, so the command and the
		// button always agree.
		ModifyCommand = mobileRelayCommandFactory.Create(Modify, () => StickyButtonState != StickyButtonState.Disabled);

		// All four sources share one handler because every derived value depends on all of them.
		_sizeContext.ValueChanged += OnDesiredPositionChanged;
		_tradeSideContext.ValueChanged += OnDesiredPositionChanged;
		_positionContext.PositionUpdated += OnDesiredPositionChanged;
		// Error changes matter because the button state checks HasErrors before asking the state
		// provider.
		SizeViewModel.ErrorsChanged += OnDesiredPositionChanged;
	}

	public override string Title => MobileStrings.Modify;

	public override string AnalyticScreenId => AnalyticScreen.ModifyPosition;

	public IPositionContextViewModel PositionContextViewModel { get; }

	public ISizeViewModelWithDescription SizeViewModel { get; }

	public IMobileCommand BuyCommand { get; }

	public IMobileCommand SellCommand { get; }

	public IMobileCommand ModifyCommand { get; }

	/// <summary>
	/// There is no cache. Every read of the four derived properties below asks the service for the
	/// action again with the current values.
	/// </summary>
	private ModifyActionType ModifyActionType =>
		_modifyPositionActionService.GetModifyAction(_positionContext.Value, _sizeContext.Value, _tradeSideContext.Value).ModifyActionType;

	public string ModifyMessage =>
		_stateProvider.GetModifyMessage(ModifyActionType, _positionContext.Value, _sizeContext.Value, _tradeSideContext.Value, _symbolContext.Value);

	public string StickyButtonTitle =>
		_stateProvider.GetStickyButtonTitle(ModifyActionType, _positionContext.Value, _sizeContext.Value, _tradeSideContext.Value, _symbolContext.Value);

	public string StickyButtonSubtitle =>
		_stateProvider.GetStickyButtonSubtitle(ModifyActionType, _positionContext.Value, _sizeContext.Value, _tradeSideContext.Value, _symbolContext.Value);

	/// <summary>
	/// A size the size editor refuses disables the button whatever the action.
	/// </summary>
	public StickyButtonState StickyButtonState =>
		SizeViewModel.HasErrors ? StickyButtonState.Disabled : _stateProvider.GetStickyButtonState(ModifyActionType, _tradeSideContext.Value);

	/// <summary>
	/// The summary's view model keeps the desired size, side and the size's errors, as the screen's state.
	/// </summary>
	private void OnDesiredPositionChanged()
	{
		// Runs on every change, copying the desired size and side and whether the size is invalid
		// into the summary.
		PositionContextViewModel.Size = _sizeContext.Value;
		PositionContextViewModel.Direction = _tradeSideContext.Value;
		PositionContextViewModel.MainHasErrors = SizeViewModel.HasErrors;
		// The derived properties have no backing fields, so they are raised by name, and bindings
		// re-read them.
		RaisePropertyChanged(nameof(ModifyMessage));
		RaisePropertyChanged(nameof(StickyButtonTitle));
		RaisePropertyChanged(nameof(StickyButtonSubtitle));
		RaisePropertyChanged(nameof(StickyButtonState));
		// CanExecute is re-raised after the properties, and Modify's predicate reads
		// StickyButtonState live from the current values.
		BuyCommand.RaiseCanExecuteChanged();
		SellCommand.RaiseCanExecuteChanged();
		ModifyCommand.RaiseCanExecuteChanged();
	}

	private void Modify()
	{
		var position = _positionContext.Value;
		// The action is recomputed from the values at press time, so it matches what the button
		// showed at that moment.
		var action = _modifyPositionActionService.GetModifyAction(position, _sizeContext.Value, _tradeSideContext.Value);
		// The command is built with live VWAP data, this tab's analytic id and the quick-trade
		// tolerance setting.
		var command = action.CreateCommand(new ModifyActionParams(position, _sizeContext.Value, _tradeSideContext.Value, AnalyticScreenId, VwapCalculationMode.LiveData)
		{
			CheckTolerance = _checkToleranceSettingsService.CheckTolerance
		});
		// Leaving the size as it is makes no command.
		if (command != null)
			_tradingCommandService.ExecuteCommandWithNotification(command);
		// The screen closes whether or not a command was sent.
		_closeScreenService.Close();
	}

	public override void Dispose()
	{
		// Mirrors the constructor's four subscriptions before the commands and the size editor are
		// disposed.
		_sizeContext.ValueChanged -= OnDesiredPositionChanged;
		_tradeSideContext.ValueChanged -= OnDesiredPositionChanged;
		_positionContext.PositionUpdated -= OnDesiredPositionChanged;
		SizeViewModel.ErrorsChanged -= OnDesiredPositionChanged;
		BuyCommand.Dispose();
		SellCommand.Dispose();
		ModifyCommand.Dispose();
		SizeViewModel.Dispose();
		base.Dispose();
	}
}
