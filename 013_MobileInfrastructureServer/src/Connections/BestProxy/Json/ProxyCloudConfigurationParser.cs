/*
 * Turns downloaded proxy list text into the domain IProxyConfiguration in three fixed steps. It
 * deserializes through the JSON parser, validates with the JSON validator, then converts to
 * ProxyConfiguration built from ProxyInfo and ProxyEnvironment objects. Validation runs before
 * conversion, so conversion can rely on a non-null proxy list and usable addresses. Parse failures
 * are logged with the full input and rethrown unchanged; validation errors propagate without being
 * logged here.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Time;
using Mobile.Domain.Connection;
using System;
using System.Linq;

#nullable enable

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Json
{
    [Export(typeof(IProxyCloudConfigurationParser))]
    public class ProxyCloudConfigurationParser : IProxyCloudConfigurationParser
    {
        private readonly IJsonProxyCloudConfigurationParser _jsonProxyCloudConfigurationParser;
        private readonly IJsonProxyCloudConfigurationValidator _jsonProxyCloudConfigurationValidator;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ProxyCloudConfigurationParser");

        public ProxyCloudConfigurationParser(IJsonProxyCloudConfigurationParser jsonProxyCloudConfigurationParser,
            IJsonProxyCloudConfigurationValidator jsonProxyCloudConfigurationValidator)
        {
            _jsonProxyCloudConfigurationParser = jsonProxyCloudConfigurationParser;
            _jsonProxyCloudConfigurationValidator = jsonProxyCloudConfigurationValidator;
        }

        public IProxyConfiguration Parse(string content)
        {
            var proxyCloudConfiguration = ParseContent(content);
            _jsonProxyCloudConfigurationValidator.Validate(proxyCloudConfiguration);
            return ConvertToProxyConfiguration(proxyCloudConfiguration);
        }

        private JsonProxyCloudConfiguration ParseContent(string content)
        {
            try
            {
                return _jsonProxyCloudConfigurationParser.Parse(content);
            }
            catch (Exception ex)
            {
                // The raw content goes to the warning log before the exception so the failing
                // input can be inspected. The bare throw then rethrows with the original stack
                // trace.
                _logger.Warn("JSON Content:");
                _logger.Warn(content);
                _logger.Warn(ex, "Exception happened during parsing the proxy list in form of JSON");
                throw;
            }
        }

        private static ProxyConfiguration ConvertToProxyConfiguration(JsonProxyCloudConfiguration proxyCloudConfiguration)
        {
            var proxyInfosEnumerable = proxyCloudConfiguration.ProxyList.Select(ConvertProxyInfo);
            // Date is a millisecond count and becomes a DateTime through
            // GetDateTimeFromMilliseconds. ToArray runs the proxy conversion once, so the
            // configuration holds a fixed array rather than a lazy query.
            return new ProxyConfiguration(proxyCloudConfiguration.Date.GetDateTimeFromMilliseconds(),
                proxyCloudConfiguration.ClientIp,
                proxyInfosEnumerable.ToArray());
        }

        private static IProxyInfo ConvertProxyInfo(JsonProxyInfo jsonProxyInfo)
        {
            return new ProxyInfo(
                jsonProxyInfo.IPAddress,
                jsonProxyInfo.FriendlyName,
                jsonProxyInfo.HostName,
                jsonProxyInfo.Priority,
                jsonProxyInfo.ForceIp,
                ConvertEnvironment(jsonProxyInfo.ProxyEnvironments));
        }

        private static ProxyEnvironment[] ConvertEnvironment(JsonProxyEnvironment[]? jsonProxyEnvironments)
        {
            // An explicit "envs": null in the JSON leaves this null despite the property
            // initializer, so null is mapped to an empty array instead of failing inside Select.
            return jsonProxyEnvironments is null ? Array.Empty<ProxyEnvironment>() : jsonProxyEnvironments.Select(CreateProxyEnvironment).ToArray();
        }

        private static ProxyEnvironment CreateProxyEnvironment(JsonProxyEnvironment environment)
        {
            return new ProxyEnvironment(environment.EnvironmentType, environment.EnvironmentName);
        }
    }
}
