/*
 * Exposes a DownloadListRequired event and a RaiseDownloadList method that takes no arguments.
 */
namespace Mobile.Domain.Connection.NewBPA
{
	public interface IBestProxyEventSource
	{
		event Action DownloadListRequired;

		void RaiseDownloadList();
	}
}
