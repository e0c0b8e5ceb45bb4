/*
 * A string value source that holds the application version currently available.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Application.ApplicationVersion
{
    public interface IAvailableApplicationVersionValueSource : IValueSource<string>
    {
    }
}
