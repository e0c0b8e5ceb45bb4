/*
 * Turns server error codes into a parameterless event: only codes the maintenance error code
 * service recognises raise MaintenanceErrorResponseReceived.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Connection.Maintenance
{
	[Export(typeof(IMaintenanceErrorResponseEventSource))]
	public class MaintenanceErrorResponseEventSource : IMaintenanceErrorResponseEventSource
	{
		private readonly IMaintenanceErrorCodeService _maintenanceErrorCodeService;

		public MaintenanceErrorResponseEventSource(IMaintenanceErrorCodeService maintenanceErrorCodeService)
		{
			_maintenanceErrorCodeService = maintenanceErrorCodeService;
		}

		public event Action MaintenanceErrorResponseReceived;

		public void RaiseMaintenanceErrorResponseReceivedIfNeeded(string errorCode)
		{
			// Codes that are not maintenance codes stop here, so ordinary error responses notify
			// nobody.
			if (!_maintenanceErrorCodeService.IsMaintenanceErrorCode(errorCode))
			{
				return;
			}

			MaintenanceErrorResponseReceived.Raise();
		}
	}
}
