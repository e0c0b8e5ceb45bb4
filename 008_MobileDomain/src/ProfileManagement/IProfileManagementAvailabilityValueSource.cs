using Mobile.Domain.ValueSources;

namespace Mobile.Domain.ProfileManagement;

/// <summary>
/// Whether the account server lets the user manage the profile (documents, leverage); null until
/// it is known.
/// </summary>
public interface IProfileManagementAvailabilityValueSource : IValueSource<bool?>
{
}
