namespace Mobile.ViewModels.CTraderId.MobilePasscode;

/// <summary>
/// While it lives, a quick series of device rotations offers to send the troubleshooting information.
/// </summary>
public interface ISendTroubleshootingOnSpecificDeviceRotationsService : IDisposable
{
}
