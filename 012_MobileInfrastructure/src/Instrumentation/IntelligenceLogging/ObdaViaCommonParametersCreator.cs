/*
 * Builds the list of form-data parts for one report upload. CreateCommon produces the shared part
 * of the list. CreateForException then appends the exception text and type name, and
 * CreateForError appends an email when one is given. Every text and file part uses the encoding of
 * the shared HTTP request parameters, the same encoding the multipart body writer relies on. The
 * list's order is the order of the parts in the body.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Performance;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Instrumentation.IntelligenceLogging;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Api.Services;
using Mobile.Infrastructure.Api.UploadingParameters;
using Mobile.Infrastructure.Http;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    /// <summary>
    /// The form fields every report carries: what and where (product, version, device, time zone,
    /// memory), the report's own texts, the indices ("index.&lt;name&gt;") and the log as a zipped
    /// file.
    /// </summary>
    public class ObdaViaCommonParametersCreator : IObdaViaCommonParametersCreator
    {
        /// <summary>
        /// Name of the text entry inside the zip; the archive itself is uploaded under
        /// LogArchiveName.
        /// </summary>
        private const string LogFileName = "log.txt";
        private const string LogArchiveName = "log.zip";

        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IHttpRequestParameters _httpRequestParameters;
        private readonly IZipArchiverService _zipArchiverService;
        private readonly IUserMachineIdProvider _userMachineIdProvider;
        private readonly IOperationSystemInfoProvider _operationSystemInfoProvider;
        private readonly ITimeZoneInfoProvider _timeZoneInfoProvider;
        private readonly IMemoryStatusService _memoryStatusService;
        /// <summary>
        /// Turns an exception into the text sent as the exception field.
        /// </summary>
        private readonly IObdaViaErrorComposer _errorComposer;

        public ObdaViaCommonParametersCreator(IBuildConfiguration buildConfiguration, IHttpRequestParameters httpRequestParameters,
            IZipArchiverService zipArchiverService, IUserMachineIdProvider userMachineIdProvider,
            IOperationSystemInfoProvider operationSystemInfoProvider, ITimeZoneInfoProvider timeZoneInfoProvider,
            IMemoryStatusService memoryStatusService, IObdaViaErrorComposer errorComposer)
        {
            _buildConfiguration = buildConfiguration;
            _httpRequestParameters = httpRequestParameters;
            _zipArchiverService = zipArchiverService;
            _userMachineIdProvider = userMachineIdProvider;
            _operationSystemInfoProvider = operationSystemInfoProvider;
            _timeZoneInfoProvider = timeZoneInfoProvider;
            _memoryStatusService = memoryStatusService;
            _errorComposer = errorComposer;
        }

        public IEnumerable<IUploadParameter> CreateForException(IDictionary<string, string> indices, Guid reportId,
            string description, bool isCrash, string log, string errorSubject, string applicationState, Exception realException)
        {
            // Common fields come first, and the exception fields follow them.
            var parameters = CreateCommon(indices, reportId, description, isCrash, log, errorSubject, applicationState);
            parameters.Add(Text("exception", _errorComposer.ComposeExceptionParameter(realException)));
            // A null exception still sends the field, as an empty type name, and the composer
            // receives the null as is.
            parameters.Add(Text("exceptionType", realException?.GetType().FullName ?? string.Empty));

            return parameters;
        }

        public IEnumerable<IUploadParameter> CreateForError(IDictionary<string, string> indices, Guid reportId,
            string description, bool isCrash, string log, string errorSubject, string applicationState, string email)
        {
            var parameters = CreateCommon(indices, reportId, description, isCrash, log, errorSubject, applicationState);
            // The email field is left out when null or empty, unlike the common fields, which are
            // sent empty.
            if (!string.IsNullOrEmpty(email))
            {
                parameters.Add(Text("email", email));
            }

            return parameters;
        }

        private List<IUploadParameter> CreateCommon(IDictionary<string, string> indices, Guid reportId, string description,
            bool isCrash, string log, string errorSubject, string applicationState)
        {
            // Null inputs become empty strings, so each fixed field is always present. The report
            // id is written in D format: hex digits in 8-4-4-4-12 groups with hyphens. The time is
            // UTC in round-trip O format with invariant culture, so it reads the same under any
            // locale.
            var parameters = new List<IUploadParameter>
            {
                Text("reportId", reportId.ToString("D")),
                Text("subject", errorSubject ?? string.Empty),
                Text("description", description ?? string.Empty),
                Text("isCrash", isCrash ? "true" : "false"),
                Text("product", _buildConfiguration.ProductName ?? string.Empty),
                Text("version", _buildConfiguration.DisplayNameVersion ?? string.Empty),
                Text("build", _buildConfiguration.BuildVersion ?? string.Empty),
                Text("machineId", _userMachineIdProvider.Id ?? string.Empty),
                Text("os", _operationSystemInfoProvider.OperationSystemInfo ?? string.Empty),
                Text("timeZone", _timeZoneInfoProvider.LocalComputerTimeZone ?? string.Empty),
                Text("memory", _memoryStatusService.GetMemoryStatus() ?? string.Empty),
                Text("time", DateTime.UtcNow.ToString("O", CultureInfo.InvariantCulture)),
                Text("applicationState", applicationState ?? string.Empty)
            };

            // A null dictionary throws here. Example: key screen with value Chart becomes the
            // field index.screen with text Chart, and a null value is sent empty.
            foreach (var index in indices)
            {
                parameters.Add(Text("index." + index.Key, index.Value ?? string.Empty));
            }

            // A null or empty log adds no file part.
            if (!string.IsNullOrEmpty(log))
            {
                // The log text is encoded with the request encoding before it is zipped.
                var archive = _zipArchiverService.CreateZipFileContainsTextFile(LogFileName, log, _httpRequestParameters.Encoding);
                parameters.Add(new FileParameter("log", LogArchiveName, archive, _httpRequestParameters.Encoding));
            }

            return parameters;
        }

        /// <summary>
        /// Single helper, so every text part carries the request's encoding.
        /// </summary>
        private KeyValueParameter Text(string key, string value) => new(key, value, _httpRequestParameters.Encoding);
    }
}
