/*
 * A boolean value source that also exposes its current Value directly.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.ValueSources;

public interface ISoftKeyboardIsVisibleValueSource : IValueSource<bool>
{
    bool Value { get; }
}
