using Mobile.Domain.ValueSources;

namespace Mobile.Domain.CId;

/// <summary>
/// Whether the signed-in user has confirmed the email address of the profile.
/// </summary>
public interface IIsEmailConfirmedValueSource : IValueSource<bool>
{
}
