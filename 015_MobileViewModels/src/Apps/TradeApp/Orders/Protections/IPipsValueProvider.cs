namespace Mobile.ViewModels.Apps.TradeApp.Orders.Protections;

/// <summary>
/// The distance of a protection from its entry price, in pips.
/// </summary>
public interface IPipsValueProvider
{
    decimal PipsValue { get; }
}
