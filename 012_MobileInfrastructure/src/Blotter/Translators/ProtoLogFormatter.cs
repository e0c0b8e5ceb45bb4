/*
 * Builds the log text for a deserialized proto object. It creates a ProtoLogBuilder with the
 * development-feature and verbose-logging settings, lets the object write its own fields when it
 * supports that, and returns the built string.
 */
using Core.Container;
using Core.Protobuf.Common;
using Core.Tools.Application.Configuration;
using Mobile.Connection.Implementation.Log;

namespace Mobile.Infrastructure.Blotter.Translators
{
    [Export(InstanceKind.Singleton, typeof(IProtoLogFormatter))]
    public class ProtoLogFormatter : IProtoLogFormatter
    {
        private readonly IShowDevelopmentFeatures _showDevelopmentFeatures;
        private readonly IVerboseLoggingProvider _verboseLoggingProvider;

        public ProtoLogFormatter(IShowDevelopmentFeatures showDevelopmentFeatures, IVerboseLoggingProvider verboseLoggingProvider)
        {
            _showDevelopmentFeatures = showDevelopmentFeatures;
            _verboseLoggingProvider = verboseLoggingProvider;
        }

        public string FormatForLog(object protoObject)
        {
            var logBuilder = new ProtoLogBuilder(protoObject, _showDevelopmentFeatures, _verboseLoggingProvider);

            // Objects that do not implement ILoggableProtoObject get only what the builder
            // produces from the object it was constructed with.
            if (protoObject is ILoggableProtoObject protoWithLogBuilder)
                protoWithLogBuilder.Log(logBuilder);

            return logBuilder.Build().ToString();
        }
    }
}
