/*
 * Names the device as phone model and OS version joined by a comma and a space; for example, model
 * X on OS 17 gives X, 17.
 */
using Core.Container;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Services
{
    [Export(typeof(IDeviceNameProvider))]
    public class MobileDeviceNameProvider : IDeviceNameProvider
    {
        private readonly IDeviceInfoService _deviceInfoService;

        public MobileDeviceNameProvider(IDeviceInfoService deviceInfoService)
        {
            _deviceInfoService = deviceInfoService;
        }

        public string GetName()
        {
            return $"{_deviceInfoService.PhoneModel}, {_deviceInfoService.OsVersion}";
        }
    }
}
