/*
 * Tells whether a server error code stands for maintenance.
 */
namespace Mobile.Connection.Maintenance
{
	public interface IMaintenanceErrorCodeService
	{
		bool IsMaintenanceErrorCode(string errorCode);
	}
}
