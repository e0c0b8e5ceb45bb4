/*
 * A marker contract that declares no members.
 */
namespace Mobile.ViewModels.Monitors;

public interface IShowBrokerIsSuspendedNotificationMonitor
{
}
