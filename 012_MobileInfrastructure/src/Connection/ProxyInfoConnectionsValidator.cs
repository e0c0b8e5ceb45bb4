/*
 * Checks a JSON proxy list by parsing it and then validating the result. Any exception from either
 * step becomes false and is logged at info level.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Infrastructure.Server.Connections.BestProxy.Json;

namespace Mobile.Infrastructure.Connection
{
    /// <summary>
    /// A proxy's answer is valid when it parses as a proxy list and passes the list's validation.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IProxyInfoConnectionsValidator))]
    public sealed class ProxyInfoConnectionsValidator : IProxyInfoConnectionsValidator
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ProxyInfoConnectionsValidator));

        private readonly IJsonProxyCloudConfigurationParser _parser;
        private readonly IJsonProxyCloudConfigurationValidator _validator;

        public ProxyInfoConnectionsValidator(IJsonProxyCloudConfigurationParser parser, IJsonProxyCloudConfigurationValidator validator)
        {
            _parser = parser;
            _validator = validator;
        }

        public bool IsValid(string json)
        {
            try
            {
                // Validate sees only the parsed object; a parse failure skips it and reaches the
                // catch the same way a validation failure does.
                _validator.Validate(_parser.Parse(json));
                return true;
            }
            catch (Exception exception)
            {
                // The exception is swallowed, so callers get only the boolean and no reason.
                _logger.Info(exception, "Proxy list is not valid");
                return false;
            }
        }
    }
}
