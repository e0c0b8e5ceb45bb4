/*
 * A value source that holds the read-only collection of enabled AppKind values.
 */
using Mobile.Domain.Services.App;
using Mobile.Domain.ValueSources;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.ValueSources;

public interface IEnabledAppsValueSource : IValueSource<IReadOnlyCollection<AppKind>>
{
}
