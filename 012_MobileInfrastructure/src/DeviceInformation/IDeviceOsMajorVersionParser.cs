/*
 * Declares parsing of an OS version string into another string rather than a number.
 */
namespace Mobile.Infrastructure.DeviceInformation
{
    public interface IDeviceOsMajorVersionParser
    {
        string Parse(string osVersion);
    }
}
