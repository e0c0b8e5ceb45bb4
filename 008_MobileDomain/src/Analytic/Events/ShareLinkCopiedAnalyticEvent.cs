
namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// записывается когда клиент нажимает на Share Link
/// </summary>
public sealed record ShareLinkCopiedAnalyticEvent
    : IAnalyticEvent;
