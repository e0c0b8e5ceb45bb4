/*
 * Logs each received response or event and passes it on unchanged. Types listed for trace logging
 * go to trace level, except that in test-tool builds the first arrival of a type also listed in
 * LogFirstReceiving is logged at info. Every other type is logged at info and handed to the
 * UI-tests logger.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Pipelines;
using Mobile.Domain.Application.Configuration;
using Mobile.Connection.Handlers.InboundAndOutbound;
using Mobile.Connection.Log;
using Core.Tools.Application.Configuration;
using Mobile.Connection.Serialization;

namespace Mobile.Connection.Handlers.Inbound
{
    public class ReceivedMessageLogHandler : InboundTransformer<ReceivedResponseOrEventPipelineMessage>
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ILogger _logger;
        private readonly IProtoObjectLogger _protoObjectLogger;
        public ReceivedMessageLogHandler(LoggerFactory loggerFactory, IProtoObjectLogger protoObjectLogger, IBuildConfiguration buildConfiguration)
        {
            _protoObjectLogger = protoObjectLogger;
            _buildConfiguration = buildConfiguration;
            _logger = loggerFactory.GetLogger<ReceivedMessageLogHandler>();
        }

        protected override IEnumerable<IInboundPipelineMessage> Transform(ReceivedResponseOrEventPipelineMessage message)
        {
            var protoObjectType = message.ResponseOrEvent;
            var protoObjectTypeType = protoObjectType.GetType();
            // Matches on the exact runtime type, so a type derived from a listed type is not
            // treated as listed.
            if (ProtoLogLevelHelper.TraceLoggedProtoTypes.Contains(protoObjectTypeType))
            {
                if (_buildConfiguration.ShowTestTools && ProtoLogLevelHelper.LogFirstReceiving.Contains(protoObjectTypeType))
                {
                    _logger.Info("Received First Time #{0}: {1}", message.CmdId, _protoObjectLogger.GetLogMessageFor(protoObjectType));
                    // Removing the type from the shared list means only its first arrival is
                    // promoted to info; later arrivals fall to the trace branch.
                    ProtoLogLevelHelper.LogFirstReceiving.Remove(protoObjectTypeType);
                }
                else
                {
                    _logger.Trace("Received#{0}: {1}", message.CmdId, _protoObjectLogger.GetLogMessageFor(protoObjectType));
                }
            }
            else
            {
                _logger.Info("Received#{0}: {1}", message.CmdId, _protoObjectLogger.GetLogMessageFor(protoObjectType));

                UITestsRequestResponseLogger.Log(protoObjectType);
            }

            // The same message is yielded once, so this transformer never adds, drops or changes
            // messages.
            yield return message;
        }
    }
}
