/*
 * Adds Reset to the user time offset service.
 */
namespace Mobile.Domain.User
{
    public interface IExtendedUserTimeOffsetService : IUserTimeOffsetService
    {
        void Reset();
    }
}
