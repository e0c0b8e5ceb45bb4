/*
 * Work in progress that can be stopped and raises Stopped with itself.
 */
namespace Mobile.ViewModels.Services.Progress;

public interface IProgressItem : IDisposable
{
	event Action<IProgressItem> Stopped;
	void Stop();
}
