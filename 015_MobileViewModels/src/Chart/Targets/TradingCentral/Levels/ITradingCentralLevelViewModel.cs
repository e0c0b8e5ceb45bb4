/*
 * Describes one Trading Central level by type, price, title and colour, with its own event for
 * property changes.
 */
namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

public interface ITradingCentralLevelViewModel
{
    TradingCentralLevelType TradingCentralLevelType { get; }
    double Price { get; }
    string Title { get; }
    TradingCentralLevelColor LevelColor { get; }
    event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
}
