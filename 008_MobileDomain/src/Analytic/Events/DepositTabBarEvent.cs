namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// Переход по кнопкам на странице Deposit
/// </summary>
/// <param name="Margin">Значение, до которого нужно пополнить для активации</param>
public sealed record DepositTabBarEvent(string Margin) : IAnalyticEvent;
