/*
 * View model for an equity chart with x and y axes. It creates its data source from the given
 * factory and listens to that source's Updated and IsReadyChanged events. Calculated fields expose
 * the series, loading, liveness, data availability and visibility flags. Each update also
 * recomputes the axis ranges and the y-axis label format. The constructor runs the update handler
 * once so that fields and axes start in sync. Dispose removes the handlers and then disposes the
 * source and both axes.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Equity;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Apps.CopyApp.RoiChartWithAxes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Extensions;
using System.Linq;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Apps.CopyApp.EquityChart;

public class EquityChartWithAxesViewModel : ViewModel, IEquityChartWithAxesViewModel
{
    /// <summary>
    /// Appended after the deposit currency. For example, a currency of USD gives "USD {0:#,0.##}",
    /// so a value of 1234.5 reads "USD 1,234.5".
    /// </summary>
    private const string YAxisFormatString = " {0:#,0.##}";
    private readonly IEquityDataSource _equityDataSource;
    [NotNull] private readonly ICalculatedField<IReadOnlyList<Equity>> _equityField;
    private readonly ICalculatedField<bool> _isChartVisibleField;
    private readonly ICalculatedField<bool> _isDataAvailableField;
    private readonly ICalculatedField<bool> _isLiveField;
    private readonly ICalculatedField<bool> _isLoadingField;

    public EquityChartWithAxesViewModel
    (
        IEquityDataSourceFactory equityDataSourceFactory,
        Func<IAxisXViewModel> xViewModelFactory,
        Func<string, IAxisYViewModel> axisYViewModelFactory
    )
    {
        _equityDataSource = equityDataSourceFactory.Create();
        _equityDataSource.Updated += EquityDataSourceUpdated;
        _equityDataSource.IsReadyChanged += EquityDataSourceIsReadyChanged;

        _equityField =
            CalculatedFields.CreateCalculatedField(this, nameof(Equities), () => _equityDataSource.Equities);
        _isLiveField = CalculatedFields.CreateCalculatedField
            (this, nameof(IsLive), () => _equityDataSource.IsLive == true);
        _isLoadingField = CalculatedFields.CreateCalculatedField
            (this, nameof(IsLoading), () => !_equityDataSource.IsReady);
        // Ignores readiness: data can be available while the source is still loading, unlike
        // IsChartVisible.
        _isDataAvailableField = CalculatedFields.CreateCalculatedField
            (this, nameof(IsDataAvailable), () => _equityDataSource.Equities.Count > 0);
        // Requires both readiness and a non-empty series, so it is refreshed by both event
        // handlers.
        _isChartVisibleField = CalculatedFields.CreateCalculatedField
        (
            this,
            nameof(IsChartVisible),
            () => _equityDataSource.IsReady && _equityDataSource.Equities.Count > 0
        );
        
        // Both axes must exist before the first EquityDataSourceUpdated call below, because that
        // handler writes their MinMax and FormatText.
        AxisXViewModel = xViewModelFactory();
        AxisYViewModel = axisYViewModelFactory(string.Empty);

        // Initial sync: without it, fields and axes would stay unset until the source first raises
        // Updated.
        EquityDataSourceUpdated();
    }

    /// <summary>
    /// Setting it only forwards to the data source. The fields change only when the source raises
    /// its events.
    /// </summary>
    public StrategyRoiPeriod StrategyRoiPeriod
    {
        get => _equityDataSource.StrategyRoiPeriod;
        set => _equityDataSource.StrategyRoiPeriod = value;
    }
    
    public IReadOnlyList<Equity> Equities => _equityField.Value;
    public bool IsDataAvailable => _isDataAvailableField.Value;
    public bool IsChartVisible => _isChartVisibleField.Value;
    public IAxisYViewModel AxisYViewModel { get; }
    public IAxisXViewModel AxisXViewModel { get; }
    public bool IsLive => _isLiveField.Value;
    public bool IsLoading => _isLoadingField.Value;

    /// <summary>
    /// Readiness affects only the loading and visibility flags; the series and axes are left
    /// untouched.
    /// </summary>
    private void EquityDataSourceIsReadyChanged()
    {
        _isLoadingField.Refresh();
        _isChartVisibleField.Refresh();
    }

    private void EquityDataSourceUpdated()
    {
        _equityField.Refresh();
        _isLiveField.Refresh();
        _isDataAvailableField.Refresh();
        _isChartVisibleField.Refresh();

        // With no deposit currency, the y labels get an empty format string instead of the
        // currency-prefixed one.
        AxisYViewModel.FormatText = _equityDataSource.DepositCurrency == null ? string.Empty : _equityDataSource.DepositCurrency + YAxisFormatString;
        // Uses the just-refreshed Equities field, so the axis ranges match the series the view
        // binds to.
        var minMaxOfEquities = Equities.GetMinMaxByAllValues();
        AxisXViewModel.MinMax = Equities.Select(equity => equity.DateTime).GetMinMax();
        AxisYViewModel.MinMax = minMaxOfEquities.GetRoundedEquityMinMax();
    }

    public override void Dispose()
    {
        // Handlers are removed before the source is disposed, so no refresh runs during teardown.
        _equityDataSource.Updated -= EquityDataSourceUpdated;
        _equityDataSource.IsReadyChanged -= EquityDataSourceIsReadyChanged;
        _equityDataSource.Dispose();
        AxisXViewModel.Dispose();
        AxisYViewModel.Dispose();

        base.Dispose();
    }
}
