/*
 * Produces the log text for one object. It creates a ProtoLogBuilder with the development and
 * verbose-logging settings, lets the object write its properties if it is an ILoggableProtoObject,
 * and returns the built string. A new builder is made on each call, so calls share no state.
 */
using Core.Container;
using Core.Protobuf.Common;
using Core.Tools.Application.Configuration;
using Mobile.Connection.Log;

namespace Mobile.Connection.Implementation.Log;

[Export(typeof(IProtoObjectLogger))]
public sealed class ProtoObjectLogger : IProtoObjectLogger
{
    private readonly IShowDevelopmentFeatures _showDevelopmentFeatures;
    private readonly IVerboseLoggingProvider _verboseLoggingProvider;

    public ProtoObjectLogger(IShowDevelopmentFeatures showDevelopmentFeatures, IVerboseLoggingProvider verboseLoggingProvider)
    {
        _showDevelopmentFeatures = showDevelopmentFeatures;
        _verboseLoggingProvider = verboseLoggingProvider;
    }

    public string GetLogMessageFor(object protoObject)
    {
        var builder = new ProtoLogBuilder(protoObject, _showDevelopmentFeatures, _verboseLoggingProvider);

        // Objects that are not loggable skip this step, so their text is only what the builder
        // writes on its own.
        if (protoObject is ILoggableProtoObject loggableProtoObject)
        {
            loggableProtoObject.Log(builder);
        }

        return builder.Build().ToString();
    }
}
