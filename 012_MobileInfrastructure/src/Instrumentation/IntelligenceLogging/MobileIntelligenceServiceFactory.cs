/*
 * Wires up the error-reporting service by hand from the given dependencies and a set of objects
 * created here. One HttpRequestParameters instance goes to both the post service and the common
 * parameters creator, so both see the same lazily made boundary. The parameters provider is shared
 * by the report creator and the spam filter, and the error composer is shared by both parameter
 * creators. Every call returns a new service with its own counters and lock.
 */
using Core.Tools.Application.Exceptions;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Performance;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Instrumentation.IntelligenceLogging;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Connection;
using Mobile.Infrastructure.Http;
using Mobile.Infrastructure.Instrumentation.ExceptionRecognizer;
using Mobile.Infrastructure.Services;
using TaskScheduler = System.Threading.Tasks.TaskScheduler;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    public class MobileIntelligenceServiceFactory
    {
        /// <summary>
        /// Shared stateless instance; each Create call still builds fresh objects.
        /// </summary>
        public static readonly MobileIntelligenceServiceFactory Instance = new MobileIntelligenceServiceFactory();

        public IObdaViaService Create(
            IBuildConfiguration buildConfiguration,
            IHttpPostRequestServiceFactory httpPostRequestServiceFactory,
            IUserMachineIdProvider userMachineIdProvider,
            IMemoryStatusService memoryStatusService,
            IHashCodeCalculator hashCodeCalculator,
            IExceptionSerializer exceptionSerializer,
            IOperationSystemInfoProvider operationSystemInfoProvider,
            IExceptionRecognizer exceptionRecognizer)
        {
            HttpRequestParameters httpRequestParameters = new HttpRequestParameters();
            var proxyProvider = new EmptyHttpProxyProvider();
            IHttpPostRequestService httpPostRequestService =
                httpPostRequestServiceFactory.Create(httpRequestParameters, proxyProvider);
            var timeZoneProvider = new TimeZoneInfoProvider();
            // Built from the build configuration's report URL, troubleshooting URL and test-tools
            // flag.
            var obdaViaParametersProvider = new ObdaViaParametersProvider(buildConfiguration.ObdaViaUrl, buildConfiguration.ObdaViaTroubleshootingUrl, buildConfiguration.ShowTestTools);
            var zipArchiverService = new ZipArchiverService();
            var errorComposer = new ObdaViaErrorComposer(new ObdaViaRepositoryNameProvider(buildConfiguration), exceptionSerializer);
            var obdaViaCommonParametersCreator = new ObdaViaCommonParametersCreator(buildConfiguration,
                httpRequestParameters,
                zipArchiverService,
                userMachineIdProvider,
                operationSystemInfoProvider,
                timeZoneProvider,
                memoryStatusService,
                errorComposer);
            var obdaViaReportParametersCreator = new ObdaViaReportParametersCreator(obdaViaParametersProvider,
                obdaViaCommonParametersCreator,
                errorComposer);
            // Holds the repeat counters, so its limits apply per returned service, not across
            // services.
            var spamPreventionService = new ObdaViaSpamPreventionService(obdaViaParametersProvider,
                hashCodeCalculator);
            // The default scheduler runs the service's send work on the thread pool.
            var taskScheduler = TaskScheduler.Default;
            return new ObdaViaService(
                httpPostRequestService,
                obdaViaReportParametersCreator,
                spamPreventionService,
                taskScheduler,
                exceptionRecognizer);
        }
    }
}
