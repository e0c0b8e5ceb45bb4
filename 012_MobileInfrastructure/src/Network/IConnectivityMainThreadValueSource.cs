/*
 * Declares a source of ConnectionState values, as IValueSource provides them.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Network
{
    public interface IConnectivityMainThreadValueSource : IValueSource<ConnectionState>
    {
    }
}
