/*
 * Cuts an OS version text to its first dot-separated part, trimmed, so 14.2.1 gives 14; null gives
 * an empty string.
 */
using Core.Container;

namespace Mobile.Infrastructure.DeviceInformation
{
    [Export(typeof(IDeviceOsMajorVersionParser))]
    public class DeviceOsMajorVersionParser : IDeviceOsMajorVersionParser
    {
        public string Parse(string osVersion) => osVersion?.Split('.')[0].Trim() ?? string.Empty;
    }
}
