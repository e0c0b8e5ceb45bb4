
namespace Mobile.Infrastructure.Connection.CId
{
	public interface ICIdProxyListDownloadManager
	{
	}
}
