using System.ComponentModel;
using Core.Binding.Core;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

/// <summary>
/// The level of the signal's target: besides the line it shows the distance from the current quote
/// in pips (with its title), and a tap on it opens the signal's action sheet. It owns the distance's
/// value source; the command stays the caller's.
/// </summary>
public class TradingCentralTargetLevelWrapperViewModel : TradingCentralLevelWrapperViewModel
{
    private readonly IThreadSafeValueSourceViewModel<string> _pipsWithTitle;

    public TradingCentralTargetLevelWrapperViewModel(IPanelContext panelContext,
        ITradingCentralLevelViewModel tradingCentralLevelViewModel,
        IValueSourcePerDependency<string> pipsWithTitleValueSource,
        IMobileCommand showActionSheetCommand)
        : base(panelContext, tradingCentralLevelViewModel)
    {
        _pipsWithTitle = pipsWithTitleValueSource.ToThreadSafeViewModel();
        _pipsWithTitle.PropertyChanged += OnPipsWithTitleChanged;
        ShowActionSheetCommand = showActionSheetCommand;
    }

    public string PipsWithTitle => _pipsWithTitle.Value;

    public IMobileCommand ShowActionSheetCommand { get; }

    private void OnPipsWithTitleChanged(object sender, PropertyChangedEventArgs e) => RaisePropertyChanged(nameof(PipsWithTitle));

    public override void Dispose()
    {
        _pipsWithTitle.PropertyChanged -= OnPipsWithTitleChanged;
        _pipsWithTitle.Dispose();
        base.Dispose();
    }
}
