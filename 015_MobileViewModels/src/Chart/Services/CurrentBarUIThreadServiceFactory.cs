/*
 * Container export that builds a new, unshared CurrentBarUIThreadService on every Create call.
 */
using Core.Container;

namespace Mobile.ViewModels.Chart.Services;

[Export(typeof(ICurrentBarUIThreadServiceFactory))]
public class CurrentBarUIThreadServiceFactory: ICurrentBarUIThreadServiceFactory
{
    public ICurrentBarUIThreadService Create()
    {
	    return new CurrentBarUIThreadService();
    }
}
