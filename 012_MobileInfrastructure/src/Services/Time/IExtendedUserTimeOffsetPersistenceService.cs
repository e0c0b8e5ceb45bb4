/*
 * Adds Reset to the read-write user time offset contract it extends.
 */
namespace Mobile.Infrastructure.Services.Time
{
    public interface IExtendedUserTimeOffsetPersistenceService : IUserTimeOffsetPersistenceService
    {
        void Reset();
    }
}
