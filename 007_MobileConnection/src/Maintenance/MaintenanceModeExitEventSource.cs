/*
 * Event source whose RaiseExit call fires MaintenanceExitRequired for its subscribers, carrying no
 * data.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Connection.Maintenance
{
	[Export(typeof(IMaintenanceModeExitEventSource))]
	public class MaintenanceModeExitEventSource : IMaintenanceModeExitEventSource
	{
		public event Action MaintenanceExitRequired;
		
		public void RaiseExit()
		{
			MaintenanceExitRequired.Raise();
		}
	}
}
