using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;

/// <summary>
/// Shows a daily change source as pips and percent. Each invalidation of the source refreshes both
/// values and then raises Invalidated. Dispose only unsubscribes: the source may be shared (a
/// watchlist row passes its symbol item's own source), so whoever created it disposes it.
/// </summary>
[Export(InstanceKind.Transient, typeof(IDailyChangeValueSourceViewModel))]
public sealed class DailyChangeValueSourceViewModel : ViewModel, IDailyChangeValueSourceViewModel
{
    private readonly IValueSourcePerDependency<PriceDeviation?> _dailyChangeValueSource;
    private readonly ICalculatedField<PriceDeviation?> _dailyChangeField;

    public DailyChangeValueSourceViewModel(IValueSourcePerDependency<PriceDeviation?> dailyChangeValueSource)
    {
        _dailyChangeValueSource = dailyChangeValueSource;
        _dailyChangeField = CalculatedFields.CreateCalculatedField(
            this,
            nameof(PriceDeviationInPips),
            () => _dailyChangeValueSource.Value,
            _dailyChangeValueSource.Value);

        _dailyChangeValueSource.Invalidated += OnDailyChangeInvalidated;
    }

    public decimal? PriceDeviationInPips => _dailyChangeField.Value?.PriceDeviationInPips;

    public decimal? PriceDeviationInPercentage => _dailyChangeField.Value?.PriceDeviationInPercentage;

    public event Action Invalidated;

    private void OnDailyChangeInvalidated()
    {
        // The field raises the pips change; the percentage comes from the same value.
        _dailyChangeField.Refresh();
        RaisePropertyChanged(nameof(PriceDeviationInPercentage));
        Invalidated.Raise();
    }

    public override void Dispose()
    {
        _dailyChangeValueSource.Invalidated -= OnDailyChangeInvalidated;

        base.Dispose();
    }
}
