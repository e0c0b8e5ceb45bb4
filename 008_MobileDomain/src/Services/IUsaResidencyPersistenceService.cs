/*
 * Nullable flag, so a third unset state exists beside true and false.
 */
namespace Mobile.Domain.Services
{
    public interface IUsaResidencyPersistenceService
    {
        bool? IsUserFromUsa { get; set; }
    }
}
