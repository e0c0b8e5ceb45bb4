/*
 * Names an IValueSource of bool and adds no members of its own.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Connection.ValueSources
{
    public interface IAuthenticationViewModelShownValueSource : IValueSource<bool>
    {
    }
}
