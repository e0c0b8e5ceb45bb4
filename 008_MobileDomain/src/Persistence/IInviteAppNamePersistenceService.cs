/*
 * Persists one invite app name through a read-write property.
 */
namespace Mobile.Domain.Persistence
{
    public interface IInviteAppNamePersistenceService
    {
        string InviteAppName { get; set; }
    }
}
