using Mobile.Domain.Account;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

/// <summary>
/// Feed item for a modified position. LanmeTor and StopLoss are preformatted strings, not
/// numbers.
/// </summary>
public interface IPositionModifiedItemViewModel : IBlotterItemViewModel
{
    string Title { get; }

    string AccountText { get; }

    string MainMessageText { get; }

    EnvironmentType EnvironmentType { get; }

    string DirectionText { get; }

    string SymbolName { get; }

    string QuantityValueText { get; }
        
    string LanmeTor { get; }
        
    string StopLoss { get; }

    long PositionId { get; }

    IPositionActionViewModel? PositionActionViewModel { get; }
}
