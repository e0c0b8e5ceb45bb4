using System;

namespace Mobile.Domain.MaintenanceMode;

/// <summary>
/// User <see cref="MaintenanceMode"/> + subscription to changed
/// </summary>
public interface IMaintenanceModeInfoService
{
    /// <summary>
    /// Information about client state
    /// </summary>
    MaintenanceMode MaintenanceMode { get; }
                
    /// <summary>
    /// MaintenanceMode changed 
    /// </summary>
    event Action<MaintenanceMode> MaintenanceModeChanged;
}
