/*
 * Exposes a value and an invalidation event that passes the invalidated value source; disposable.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations;

public interface IValueSourceWithInstance<T>: IDisposable
{
	T Value { get; }
	event Action<IValueSource<T>>? InvalidatedWithInstance;
}
