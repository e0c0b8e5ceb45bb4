/*
 * Supplies the device name as a string.
 */
namespace Mobile.Infrastructure.Server.Services;

public interface IDeviceNameProvider
{
    string GetName();
}
