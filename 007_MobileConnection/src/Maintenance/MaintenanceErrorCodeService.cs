using System;
using System.Collections.Generic;
using Core.Container;

namespace Mobile.Connection.Maintenance
{
	/// <summary>
	/// Knows the error codes with which servers refuse work while they are under maintenance.
	/// Codes compare without regard to case.
	/// </summary>
	[Export(typeof(IMaintenanceErrorCodeService))]
	public class MaintenanceErrorCodeService : IMaintenanceErrorCodeService
	{
		public const string ServerIsUnderMaintenance = "SERVER_IS_UNDER_MAINTENANCE";

		private static readonly HashSet<string> _maintenanceErrorCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			ServerIsUnderMaintenance,
		};

		public bool IsMaintenanceErrorCode(string errorCode)
		{
			return !string.IsNullOrEmpty(errorCode) && _maintenanceErrorCodes.Contains(errorCode);
		}
	}
}
