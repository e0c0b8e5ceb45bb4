/*
 * Marks a service that can be disposed and has no other members.
 */
namespace Mobile.ViewModels.Services
{
	public interface IOnTradingAccountDisableDisconnectionService : IDisposable
	{
	}
}
