/*
 * A time frame button for the Autochartists card: it shows its time frame's short name, reports
 * itself selected when the card's current time frame equals its own, and its click command asks
 * the card to switch to that time frame. When the card raises TimeFrameChanged, the selection flag
 * is recalculated and the command re-checks whether it can run, so the selected button stays
 * disabled. Dispose detaches the handler from the card before disposing the command.
 */
using Mobile.Domain.TrendBars;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Extensions;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists;

/// <summary>Represent the view of a AutochartistTimeFrame in the Symbol Overview Autochartists card as a time frame button.</summary>
[Export(InstanceKind.InstancePerDependency, typeof(IAutochartistTimeFrameViewModel))]
public class AutochartistTimeFrameViewModel : ViewModel, IAutochartistTimeFrameViewModel {
	private readonly ICalculatedField<bool> _isSelectedField;
	private readonly ISymbolOverviewAutochartistsCardViewModel _symbolOverviewAutochartistsCardViewModel;
	private readonly TimeFrame _timeFrame;

	public AutochartistTimeFrameViewModel(
		TimeFrame timeFrame,
		ISymbolOverviewAutochartistsCardViewModel symbolOverviewAutochartistsCardViewModel,
		IMobileRelayCommandFactory mobileRelayCommandFactory) {
		_timeFrame = timeFrame;
		_symbolOverviewAutochartistsCardViewModel = symbolOverviewAutochartistsCardViewModel;
		Name = _timeFrame.ToShortDisplayName();
		// The comparison is cached and only re-evaluated when OnTimeFrameChanged calls Refresh.
		_isSelectedField = CalculatedFields.CreateCalculatedField(this, nameof(IsSelected), () => _symbolOverviewAutochartistsCardViewModel.TimeFrame == _timeFrame);

		_symbolOverviewAutochartistsCardViewModel.TimeFrameChanged += OnTimeFrameChanged;
		// The command can run only while this button is not selected.
		ClickCommand = mobileRelayCommandFactory.Create(Click, () => !IsSelected, true);
	}

	/// <inheritdoc />
	public string Name { get; }

	/// <inheritdoc />
	public bool IsSelected => _isSelectedField.Value;

	/// <inheritdoc />
	public Core.Binding.Core.IMobileCommand ClickCommand { get; }

	private void OnTimeFrameChanged() {
		_isSelectedField.Refresh();
		// CanExecute depends on IsSelected, so without this the enabled state would stay stale
		// after a switch.
		ClickCommand.RaiseCanExecuteChanged();
	}

	private void Click() {
		_symbolOverviewAutochartistsCardViewModel.SwitchTimeFrame(_timeFrame);
	}

	/// <inheritdoc />
	public override void Dispose() {
		_symbolOverviewAutochartistsCardViewModel.TimeFrameChanged -= OnTimeFrameChanged;
		ClickCommand.Dispose();
		base.Dispose();
	}
}
