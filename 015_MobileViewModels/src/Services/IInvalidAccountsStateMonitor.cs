/*
 * Marks a monitor that can be disposed and has no other members.
 */
namespace Mobile.ViewModels.Services
{
	public interface IInvalidAccountsStateMonitor : IDisposable
	{
	}
}
