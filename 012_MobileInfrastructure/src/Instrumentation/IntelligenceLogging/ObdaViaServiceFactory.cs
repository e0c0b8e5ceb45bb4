/*
 * Exported factory that turns container-supplied dependencies into an error-reporting service by
 * passing them to the shared wiring factory. Every dependency except the build configuration is
 * held as Lazy, so none of them is resolved until Create is first called, and building this
 * factory stays cheap. Each Create call builds a new service with its own repeat counters and
 * lock, so callers that want one set of limits must keep the instance they get.
 */
using System;
using Core.Container;
using Core.Tools.Application.Exceptions;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Performance;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Instrumentation.IntelligenceLogging;
using Mobile.Infrastructure.Http;
using Mobile.Infrastructure.Instrumentation.ExceptionRecognizer;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    [Export(typeof(IObdaViaServiceFactory))]
    public class ObdaViaServiceFactory : IObdaViaServiceFactory
    {
        private readonly IBuildConfiguration _buildConfiguration;
        /// <summary>
        /// Each Lazy wrapper resolves its service once, on first Value access, and reuses it on
        /// later Create calls.
        /// </summary>
        private readonly Lazy<IExceptionRecognizer> _exceptionRecognizerLazy;
        private readonly Lazy<IExceptionSerializer> _exceptionSerializerLazy;
        private readonly Lazy<IHashCodeCalculator> _hashCodeCalculatorLazy;
        private readonly Lazy<IHttpPostRequestServiceFactory> _httpPostRequestServiceFactoryLazy;
        private readonly Lazy<IMemoryStatusService> _memoryStatusServiceLazy;
        private readonly Lazy<IOperationSystemInfoProvider> _operationSystemInfoProviderLazy;
        private readonly Lazy<IUserMachineIdProvider> _userMachineIdProviderLazy;

        public ObdaViaServiceFactory(IBuildConfiguration buildConfiguration,
            Lazy<IHttpPostRequestServiceFactory> httpPostRequestServiceFactoryLazy,
            Lazy<IUserMachineIdProvider> userMachineIdProviderLazy,
            Lazy<IMemoryStatusService> memoryStatusServiceLazy,
            Lazy<IHashCodeCalculator> hashCodeCalculatorLazy,
            Lazy<IExceptionSerializer> exceptionSerializerLazy,
            Lazy<IOperationSystemInfoProvider> operationSystemInfoProviderLazy,
            Lazy<IExceptionRecognizer> exceptionRecognizerLazy)
        {
            _buildConfiguration = buildConfiguration;
            _httpPostRequestServiceFactoryLazy = httpPostRequestServiceFactoryLazy;
            _userMachineIdProviderLazy = userMachineIdProviderLazy;
            _memoryStatusServiceLazy = memoryStatusServiceLazy;
            _hashCodeCalculatorLazy = hashCodeCalculatorLazy;
            _exceptionSerializerLazy = exceptionSerializerLazy;
            _operationSystemInfoProviderLazy = operationSystemInfoProviderLazy;
            _exceptionRecognizerLazy = exceptionRecognizerLazy;
        }

        public IObdaViaService Create()
        {
            // Reading Value here is what first resolves each lazy dependency, so a resolution
            // failure surfaces from this call.
            return MobileIntelligenceServiceFactory.Instance.Create(
                _buildConfiguration,
                _httpPostRequestServiceFactoryLazy.Value,
                _userMachineIdProviderLazy.Value,
                _memoryStatusServiceLazy.Value,
                _hashCodeCalculatorLazy.Value,
                _exceptionSerializerLazy.Value,
                _operationSystemInfoProviderLazy.Value,
                _exceptionRecognizerLazy.Value);
        }
    }
}
