/*
 * Checks an error code and raises MaintenanceErrorResponseReceived only when the code calls for
 * it.
 */
using System;

namespace Mobile.Connection.Maintenance
{
	public interface IMaintenanceErrorResponseEventSource
	{
		event Action MaintenanceErrorResponseReceived;

		void RaiseMaintenanceErrorResponseReceivedIfNeeded(string errorCode);
	}
}
