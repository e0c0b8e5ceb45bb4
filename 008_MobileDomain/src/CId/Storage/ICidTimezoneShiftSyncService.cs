/*
 * Has a single Start call that begins timezone shift syncing.
 */
namespace Mobile.Domain.CId.Storage;

public interface ICidTimezoneShiftSyncService
{
    void Start();
}
