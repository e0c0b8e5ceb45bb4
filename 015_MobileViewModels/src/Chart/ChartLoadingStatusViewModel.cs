/*
 * Exposes two exclusive loading states for the chart. IsLoading covers ordinary history loading,
 * and IsCancelableLoading covers a go-to-date load started through the mediator. The cancel
 * command forwards to the mediator, and the mediator's cancel-requested or finished events clear
 * the cancelable state. Dispose removes all four event handlers and disposes the command.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart;

[Export(InstanceKind.Instance, typeof(IChartLoadingStatusViewModel))]
public class ChartLoadingStatusViewModel : ViewModel,
                                           IChartLoadingStatusViewModel
{
    private readonly IChartGoToDateTimeMediator _chartGoToDateTimeMediator;
    private readonly IUIThreadReadOnlyDataManager _dataManager;

    public ChartLoadingStatusViewModel(IUIThreadReadOnlyDataManager dataManager,
                                       IChartGoToDateTimeMediator chartGoToDateTimeMediator,
                                       IMobileRelayCommandFactory relayCommandFactory)
    {
        _dataManager = dataManager;
        _chartGoToDateTimeMediator = chartGoToDateTimeMediator;
        _dataManager.IsHistoryLoadedChanged += OnHistoryLoadedChanged;
        _chartGoToDateTimeMediator.HistoryLoadForDateTimeRequested += OnCancelableLoadingStarted;
        _chartGoToDateTimeMediator.LoadingCancelRequested += SetIsCancelableLoadingToFalse;
        _chartGoToDateTimeMediator.LoadingFinished += SetIsCancelableLoadingToFalse;
        CancelCommand = relayCommandFactory.Create(CancelLoading);
    }

    /// <summary>
    /// The two flags cannot both be true: with history not loaded and a go-to-date load running,
    /// only IsCancelableLoading is true.
    /// </summary>
    public bool IsLoading => !_dataManager.IsHistoryLoaded && !IsCancelableLoading;

    public bool IsCancelableLoading { get; private set; }

    public IMobileCommand CancelCommand { get; }

    private void CancelLoading()
    {
        _chartGoToDateTimeMediator.CancelLoading();
    }

    /// <summary>
    /// The requested date, string and period are ignored; only the start of the load matters here.
    /// </summary>
    private void OnCancelableLoadingStarted(DateTime arg1, string arg2, ChartFramePeriod arg3)
    {
        IsCancelableLoading = true;
        // IsLoading depends on the cancelable flag, so it is re-announced whenever that flag
        // changes.
        RaisePropertyChanged(nameof(IsLoading));
        RaisePropertyChanged(nameof(IsCancelableLoading));
    }

    /// <summary>
    /// Shared by both the cancel-requested and finished events, so either one ends the cancelable
    /// state.
    /// </summary>
    private void SetIsCancelableLoadingToFalse()
    {
        IsCancelableLoading = false;
        RaisePropertyChanged(nameof(IsLoading));
        RaisePropertyChanged(nameof(IsCancelableLoading));
    }

    private void OnHistoryLoadedChanged()
    {
        RaisePropertyChanged(nameof(IsLoading));
    }

    public override void Dispose()
    {
        _dataManager.IsHistoryLoadedChanged -= OnHistoryLoadedChanged;
        _chartGoToDateTimeMediator.HistoryLoadForDateTimeRequested -= OnCancelableLoadingStarted;
        _chartGoToDateTimeMediator.LoadingFinished -= SetIsCancelableLoadingToFalse;
        _chartGoToDateTimeMediator.LoadingCancelRequested -= SetIsCancelableLoadingToFalse;
        CancelCommand.Dispose();
        base.Dispose();
    }
}
