/*
 * A per-dependency nullable flag for whether the current account is shared with the user.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources;

public interface ICurrentAccountIsSharedWithMeValueSource : IValueSourcePerDependency<bool?>
{
}
