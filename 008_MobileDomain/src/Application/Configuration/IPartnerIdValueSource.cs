using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Application.Configuration;

/// <summary>
/// The id of the partner the app was installed through, added to account creation and sign-in
/// links; empty when there is none. Invalidated when it becomes known or changes.
/// </summary>
public interface IPartnerIdValueSource : IValueSource<string>
{
}
