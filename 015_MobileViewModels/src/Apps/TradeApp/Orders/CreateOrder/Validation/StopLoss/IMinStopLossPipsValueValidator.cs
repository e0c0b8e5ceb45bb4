namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;

public interface IMinStopLossPipsValueValidator
{
    /// <summary>
    /// Null when the stop loss pips keep the minimum distance that applies: the guaranteed one for
    /// a guaranteed stop loss, the ordinary one otherwise.
    /// </summary>
    string? GetErrorOrNull(bool isGuaranteedStopLoss, decimal pipsValue, decimal? minGuaranteedStopLossDistance, decimal? minStopLossDistance);

    bool HasError(decimal pipsValue, decimal? minPipsValue);
}
