/*
 * Analytics event for the app being opened through a deep link, which it carries.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record AppIsOpenedWithSignalLinkEvent(string DeepLink) : IAnalyticEvent
{
    public string DeepLink { get; init; } = DeepLink;
}
