/*
 * Singleton holder for the log service: GetLogService throws InvalidOperationException until
 * Initialize has stored a non-null service, and a later Initialize replaces it.
 */
using System;
using Core.Container;
using Mobile.Domain.Instrumentation.Log;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    [Export(InstanceKind.Singleton, typeof(ILogServiceProvider))]
    public class LogServiceProvider : ILogServiceProvider
    {
        private ILogService _logService;

        public ILogService GetLogService()
        {
            if (_logService == null)
                throw new InvalidOperationException("Not initialized");
            return _logService;
        }

        public void Initialize(ILogService logService)
        {
            _logService = logService;
        }
    }
}
