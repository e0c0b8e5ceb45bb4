/*
 * Lets any caller announce through RaiseExit that maintenance mode must end.
 */
using System;

namespace Mobile.Connection.Maintenance
{
	public interface IMaintenanceModeExitEventSource
	{
		event Action MaintenanceExitRequired;

		void RaiseExit();
	}
}
