using Mobile.Domain.Traders;

namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// записывается при добавлении протекшена SL/TP
/// </summary>
/// <param name="Method">способ создания положения</param>
/// <param name="PositionDirection">направление положения</param>
/// <param name="HasStopLoss">setOrderStopLoss не null</param>
/// <param name="HasLanmeTor">setOrderLanmeTor не null</param>
public sealed record ProtectionAddedEvent(string Method,
    TradeSide PositionDirection,
    bool HasStopLoss,
    bool HasLanmeTor)
    : IAnalyticEvent
{
    /// <summary>
    /// Declaring these properties replaces the record's generated init-only ones, so they are
    /// get-only and cannot be set in a with expression; equality, ToString and Deconstruct still
    /// include them.
    /// </summary>
    public bool HasStopLoss { get; } = HasStopLoss;

    public bool HasLanmeTor { get; } = HasLanmeTor;

    public string Method { get; } = Method;

    public TradeSide PositionDirection { get; } = PositionDirection;
}
