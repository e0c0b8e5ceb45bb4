/*
 * Represents one price level of a target with fixed price, flags and title, plus a mutable target
 * offset. It raises PropertyChanged only when that offset changes, and derives its display colour
 * from the pivot flag and the level type.
 */
namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

public class TradingCentralLevelViewModel(
    TradingCentralLevelType tradingCentralLevelType,
    double price,
    bool isPivot, 
    bool isTarget,
    string title) : ITradingCentralLevelViewModel, System.ComponentModel.INotifyPropertyChanged
{
    private double _priceOffset;
    public TradingCentralLevelType TradingCentralLevelType { get; } = tradingCentralLevelType;

    public double Price { get; } = price;

    public double TargetPriceOffset
    {
        get => _priceOffset;
        set
        {
            // Exact double comparison skips the notification when the same value is set again. A
            // NaN never compares equal, so assigning NaN always notifies.
            if (value==_priceOffset) return;
            _priceOffset = value;
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(TargetPriceOffset)));
        }
    }

    public bool IsPivot { get; } = isPivot;
    public bool IsTarget { get; } = isTarget;
    public string Title { get; } = title;
    /// <summary>
    /// Pivot colour wins over level type; every type other than LanmeTor gets the negative
    /// accent.
    /// </summary>
    public TradingCentralLevelColor LevelColor => IsPivot
        ? TradingCentralLevelColor.Pivot
        : TradingCentralLevelType == TradingCentralLevelType.LanmeTor
            ? TradingCentralLevelColor.PositiveAccent
            : TradingCentralLevelColor.NegativeAccent;
    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
}
