/*
 * Broadcasts requests to refresh a URL of a given type to subscribers.
 */
namespace Mobile.Domain.CId.Configurations;

public interface IUrlUpdateRequester
{
	void RequestUpdate(UrlType urlType);

	event Action<UrlType>? UpdateRequested;
}
