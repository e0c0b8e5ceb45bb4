/*
 * Builds a one-line operating system description from the device info service as model, platform
 * and OS version separated by spaces, read afresh on each access.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    [Export(typeof(IOperationSystemInfoProvider))]
    public class OperationSystemInfoProvider : IOperationSystemInfoProvider
    {
        private readonly IDeviceInfoService _deviceInfoService;

        public OperationSystemInfoProvider(IDeviceInfoService deviceInfoService)
        {
            _deviceInfoService = deviceInfoService;
        }

        public string OperationSystemInfo => $"{_deviceInfoService.PhoneModel} {_deviceInfoService.Platform} {_deviceInfoService.OsVersion}";
    }
}
